/*
 * Data holder for the ids and ad-consent flags that OctopusAdsServiceBase.Initialize reads to
 * choose consent and segmentation.
 */
namespace BRITEVEX.OctopusAds.Service
{
    // dotfuscate: -keep class OctopusAdsUserData { *; } -keepmember string JobId
    public class OctopusAdsUserData
    {
        public const string JobIdFieldName = "JobId";

        public string JobId;
        public string UserId;
        public bool PersonalizedAdsEnabled;
        public bool PersonalizedAdsPopupShown;
        public bool PersonalAdsSegmentEnabled;
    }
}
