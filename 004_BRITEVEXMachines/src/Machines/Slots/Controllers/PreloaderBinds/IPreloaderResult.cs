namespace BRITEVEX.Machines.Bind
{
    /// <summary>What a machine preloader ends with (PreloaderController's cancel, stop or complete result),
    /// as IMachineGameController.Redirect takes it to go on to the machine or back to the lobby.</summary>
    public interface IPreloaderResult
    {
    }
}
