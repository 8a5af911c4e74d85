/*
 * Lobby popup variant, numbered 0 to 3; the last two values are set explicitly.
 */
namespace BRITEVEX.Shared.Payments.View
{
    public enum LobbyPopupViewType
    {
        Internal,
        External,

        // values chosen
        LottoPremiumTrsTitleNormal = 2,
        Commmon = 3
    }
}
