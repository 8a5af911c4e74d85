/*
 * String constants for features JSON: one trigger value and two target type values, each equal to
 * its own name.
 */
namespace BRITEVEX.Machines.Networking.Model
{
    public static class FeaturesJsonConstants
    {
        public static class Trigger
        {
            public const string PROGRESSIVE_FEATURE = "PROGRESSIVE_FEATURE";
        }

        public static class TargetType
        {
            public const string USER = "USER";
            public const string COMBINATION = "COMBINATION";
        }
    }
}
