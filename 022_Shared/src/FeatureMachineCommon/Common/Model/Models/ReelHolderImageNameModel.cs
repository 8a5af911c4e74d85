/*
 * Pairs a scene placeholder node with the changeable name of the image it shows.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.Models
{
    public class ReelHolderImageNameModel
    {
        private const string WildConst = "WILD";

        public readonly ContainerNode PlaceHolder;
        public string ImageName { get; set; }
        /// <summary>
        /// The match is exact and case-sensitive; a null name is not wild.
        /// </summary>
        public bool IsWild => ImageName == WildConst;

		public ReelHolderImageNameModel(ContainerNode placeHolder)
		{
			PlaceHolder = placeHolder;
		}
    }
}
