namespace DynamicConfig
{
    /// <summary>How the app version picks version overrides: Strict by every part, Weak by major and minor only.</summary>
    public enum VersionComparer
    {
        Strict,
        Weak,
    }
}
