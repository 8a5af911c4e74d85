/*
 * Parameters for a set config request, covering either every set of an album or listed set ids;
 * the two factories set Option to the matching constant.
 */
namespace BRITEVEX.SlotoCardsV2.API.GetSetsConfig
{
    public class GetSetsConfigParameters
    {
        public const string All = "all";
        public const string Specific = "specific";

        public GetSetsConfigParameters(string option, int albumId, int[] setsIds)
        {
            Option = option;
            AlbumId = albumId;
            SetsIds = setsIds;
        }

        public string Option { get; }

        public int AlbumId { get; }

        public int[] SetsIds { get; }

        /// <summary>
        /// SetsIds is null in this mode, so readers must check Option before using it.
        /// </summary>
        public static GetSetsConfigParameters CreateParametersAllSets(int albumId)
        {
            return new GetSetsConfigParameters(All, albumId, null);
        }

        /// <summary>
        /// The id array is stored as given, so later changes to it show through.
        /// </summary>
        public static GetSetsConfigParameters CreateParametersSpecificSets(int albumId, int[] setsIds)
        {
            return new GetSetsConfigParameters(Specific, albumId, setsIds);
        }
    }
}
