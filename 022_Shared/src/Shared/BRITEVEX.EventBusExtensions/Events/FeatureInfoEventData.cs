/*
 * Carries the inputs for showing feature info. A small class names an asset by id and name, and a
 * parameter class offers three constructors that pick either a URL or such an asset as the content
 * source. Every constructor sets the view context, cancellation token and close-button flag. Url
 * and AssetInfo are each set by only some constructors and stay null otherwise, so whichever is
 * non-null shows which form was built, unless the caller passed a null.
 */
using SYDENOR.Common.UI;
using System.Threading;

namespace BRITEVEX.EventBusExtensions.Events.FeatureInfo
{
    public class FeatureAssetInfo
    {
        public readonly string AssetId;
        public readonly string AssetName;

        public FeatureAssetInfo(string assetId, string assetName)
        {
            AssetId = assetId;
            AssetName = assetName;
        }
    }

    public class ShowFeatureInfoParams
    {
        public readonly IViewContext Context;
        public readonly CancellationToken Token;
        public readonly bool WithCloseButton;
        /// <summary>
        /// Only the second constructor sets this field; the other two leave it false.
        /// </summary>
        public readonly bool ShouldCloseOnFinish;
        public readonly string Url;

        public readonly FeatureAssetInfo AssetInfo;

        public ShowFeatureInfoParams(string url, bool withButton, CancellationToken token, IViewContext context)
        {
            Context = context;
            Url = url;
            WithCloseButton = withButton;
            Token = token;
        }

        public ShowFeatureInfoParams(string url, bool withCloseButton, bool shouldCloseOnFinish, CancellationToken token, IViewContext context)
        {
            Context = context;
            Url = url;
            WithCloseButton = withCloseButton;
            ShouldCloseOnFinish = shouldCloseOnFinish;
            Token = token;
        }

        public ShowFeatureInfoParams(FeatureAssetInfo assetInfo, bool withButton, CancellationToken token, IViewContext context)
        {
            AssetInfo = assetInfo;
            Context = context;
            WithCloseButton = withButton;
            Token = token;
        }
    }
}
