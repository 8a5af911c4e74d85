/*
 * Two popup types: Normal is the zero default and the other value is 1.
 */
namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups
{
    public enum AceChallengeCompletePopupType
    {
        Normal,
        ThirdAlbum2018
    }
}
