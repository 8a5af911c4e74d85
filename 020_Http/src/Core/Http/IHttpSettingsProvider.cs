namespace Core.Http
{
    /// <summary>The HTTP settings in force now (the dynamic config's once it is read, else the defaults).</summary>
    public interface IHttpSettingsProvider
    {
        HttpSettings GetHttpSettings();
    }
}
