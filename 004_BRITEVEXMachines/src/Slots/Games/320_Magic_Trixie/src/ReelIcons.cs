namespace BRITEVEX.Machines.Slots.Games.Game320
{
    // values chosen: no file of the sources gives these ids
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
