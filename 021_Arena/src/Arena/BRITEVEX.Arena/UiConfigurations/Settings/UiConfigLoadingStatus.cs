/*
 * Where the UI config came from; Local aliases Embeded, so both equal 2.
 */
namespace BRITEVEX.Arena.UiConfigurations.Settings
{
    public enum UiConfigLoadingStatus
    {
        NotUsed,
        Remote,
        Embeded,
        Local = Embeded
    }
}
