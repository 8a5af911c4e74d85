namespace SM.ElevatorMiniGame.Api.Model
{
    // values chosen: no file of the sources gives them
    public enum ElevatorMiniGamePlayMode
    {
        Once = 0
    }
}
