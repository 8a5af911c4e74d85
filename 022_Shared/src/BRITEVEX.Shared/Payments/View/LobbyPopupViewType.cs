namespace BRITEVEX.Shared.Payments.View
{
    public enum LobbyPopupViewType
    {
        Internal,
        External,

        // The are-you-sure popup's views as LottoBonusPremiumController asks for them (the tag its scene is created with):
        // the premium lotto's with the TRS title, and the common one. values chosen: no file of the sources gives them
        LottoPremiumTrsTitleNormal = 2,
        Commmon = 3
    }
}
