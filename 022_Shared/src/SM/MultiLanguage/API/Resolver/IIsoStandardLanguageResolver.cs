namespace SM.MultiLanguage.API.Resolver
{
    // The app's language as an ISO code (from the main language of the app's settings); analytics and OneConnect report it.
    public interface IIsoStandardLanguageResolver
    {
        string Language { get; }
    }
}
