/*
 * Process-wide mutable static settings for remote resources: three flags and an override path.
 */
using Evtero;



namespace SYDENOR.Common
{
    public class RemoteResourcesMode
    {
        #region Static members

        public static bool IsExperimental;
        public static bool HDResources;
        public static bool IsOverride;
        public static string OverridePath;

        #endregion
    }
}
