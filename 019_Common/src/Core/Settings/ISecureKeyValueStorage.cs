namespace Core.Settings
{
    /// <summary>
    /// A key-value storage whose values are kept protected by the platform
    /// (ApplicationSecureSettingsProvider's properties are read and written through it).
    /// </summary>
    public interface ISecureKeyValueStorage : IKeyValueStorage
    {
    }
}
