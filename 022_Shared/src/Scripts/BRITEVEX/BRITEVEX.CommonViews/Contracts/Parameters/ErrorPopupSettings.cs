/*
 * Carries three boolean options that all default to false, so a caller passes only the ones it
 * wants on. The fields stay public and writable after construction.
 */
namespace BRITEVEX.CommonViews.Contracts.Parameters
{
    public class ErrorPopupSettings
    {
        public bool WithoutButtons;
        public bool WithoutCloseButton;
        public bool WithoutCancellation;
        
        public ErrorPopupSettings(bool withoutButtons = false, bool withoutCloseButton = false, bool withoutCancellation = false)
        {
            WithoutButtons = withoutButtons;
            WithoutCloseButton = withoutCloseButton;
            WithoutCancellation = withoutCancellation;
        }
    }
}
