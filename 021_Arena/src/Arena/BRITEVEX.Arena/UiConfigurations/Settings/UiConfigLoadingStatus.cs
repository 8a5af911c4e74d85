namespace BRITEVEX.Arena.UiConfigurations.Settings
{
    public enum UiConfigLoadingStatus
    {
        NotUsed,
        Remote,
        Embeded,
        // the name UiSettingsProvider gives settings read from the app's own (embedded) config
        Local = Embeded
    }
}
