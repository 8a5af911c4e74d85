namespace SM.ElevatorMiniGame.Api.Model
{
    /// <summary>
    /// How often the elevator mini game is played when shown ("SM.ElevatorMiniGame"/"ShowElevatorMiniGame").
    /// Values chosen: no file of the first commit gives them.
    /// </summary>
    public enum ElevatorMiniGamePlayMode
    {
        Once = 0
    }
}
