namespace SM.Localization.API.PluralText
{
    public enum PluralForm
    {
        Zero,
        One,
        Two,
        Few,
        Many,
        Other
    }
}
