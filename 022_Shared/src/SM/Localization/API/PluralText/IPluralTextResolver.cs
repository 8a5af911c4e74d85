using Evtero.Scene.V3;

namespace SM.Localization.API.PluralText
{
    // Picks a text by a number with the plural rule of the app's language.
    public interface IPluralTextResolver
    {
        // A resolver over the art's texts named by the template with each plural form ("plural_day_{0}" -> "plural_day_one", ...).
        IPluralTextResolver InitFromArt(AbstractNode art, string template);

        // The text of the plural form the number takes.
        string Resolve(long number);
    }
}
