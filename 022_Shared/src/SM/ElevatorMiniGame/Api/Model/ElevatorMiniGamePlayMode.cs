namespace SM.ElevatorMiniGame.Api.Model
{
    // values chosen: no file of the first commit gives them
    public enum ElevatorMiniGamePlayMode
    {
        Once = 0
    }
}
