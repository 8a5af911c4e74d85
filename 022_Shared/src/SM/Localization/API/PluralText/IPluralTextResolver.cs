/*
 * InitFromArt returns a resolver, so a Resolve call can be chained onto it.
 */
using Evtero.Scene.V3;

namespace SM.Localization.API.PluralText
{
    public interface IPluralTextResolver
    {
        IPluralTextResolver InitFromArt(AbstractNode art, string template);

        string Resolve(long number);
    }
}
