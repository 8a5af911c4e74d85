namespace BRITEVEX.Machines.Slots.Games.Game320
{
    /// <summary>
    /// Magic Trixie's icons that its components name: the joker (the sticky wild a scatter turns into) and the
    /// ordinary icons drawn above the others.
    /// </summary>
    // value chosen: no file of the first commit gives these ids. The joker is icon 0, as the line animation shows a
    // secret sticky wild (MagicTrixieActionPlanBuilder); the others follow in the order the draw-order comparer lists them.
    public enum ReelIcons
    {
        Joker = 0,
        PurpleBall = 2,
        YellowGoldfish = 3,
        BlueSwallow = 4,
        PinkCup = 5,
        MonkeyBusiness = 6,
        Star = 7
    }
}
