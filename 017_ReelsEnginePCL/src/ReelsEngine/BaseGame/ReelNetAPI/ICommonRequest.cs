namespace ReelsEngine.BaseGame.ReelNetAPI
{
    // A request to a game server, as GameApiNreProvider names it (by an alias it imports; it takes no member of it).
    public interface ICommonRequest
    {
    }
}
