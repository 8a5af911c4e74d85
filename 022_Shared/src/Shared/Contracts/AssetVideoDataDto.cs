/*
 * Reads asset video settings from an event-data dictionary. Each field's Serialization name
 * matches the key that Deserialize reads.
 */
using Evtero.Utils;
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{
    public class AssetVideoDataDto : IFastDeserializable
    {
        [Serialization("AssetKey")]
        public string AssetKey;

        [Serialization("AssetRegularUrlName")]
        public string AssetRegularUrlName;

        [Serialization("AssetAdaptiveUrlName")]
        public string AssetAdaptiveUrlName;

        [Serialization("VideoHolderId")]
        public string VideoHolderId;

        [Serialization("VideoVisibleScaleCoefficient")]
        public float VideoVisibleScaleCoefficient;

        [Serialization("CancelationTimeout")]
        public int CancelationTimeout;

        [Serialization("IsNeedToStayOnLastFrame")]
        public bool IsNeedToStayOnLastFrame;

        /// <summary>
        /// Every key must be present, or the indexer throws. Value fields are unboxed, so the boxed
        /// type must match exactly: a boxed double 1.5 under VideoVisibleScaleCoefficient throws
        /// InvalidCastException rather than becoming 1.5f. A null under the float, int or bool keys
        /// also throws, while string fields accept null.
        /// </summary>
        public void Deserialize(IDictionary<string, object> data)
        {
            AssetKey = (string)data["AssetKey"];
            AssetRegularUrlName = (string)data["AssetRegularUrlName"];
            AssetAdaptiveUrlName = (string)data["AssetAdaptiveUrlName"];
            VideoHolderId = (string)data["VideoHolderId"];
            VideoVisibleScaleCoefficient = (float)data["VideoVisibleScaleCoefficient"];
            CancelationTimeout = (int)data["CancelationTimeout"];
            IsNeedToStayOnLastFrame = (bool)data["IsNeedToStayOnLastFrame"];
        }
    }
}
