/*
 * Mystery gift dialog screens: IntroScreen 0 and ResultScreen 1.
 */
namespace BRITEVEX.Shared.MysteryGift
{
    public enum MysteryGiftDialogType
    {
        IntroScreen,
        ResultScreen
    }
}
