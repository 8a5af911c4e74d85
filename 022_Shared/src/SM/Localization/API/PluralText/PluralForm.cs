namespace SM.Localization.API.PluralText
{
    // CLDR plural categories; the art names its texts by these in lower case.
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
