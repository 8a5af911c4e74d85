/*
 * Registers a provider for an input/output type pair and retrieves one.
 */
namespace ReelsEngine.BaseGame.ReelNetAPI
{
    public interface IProviderFactory
    {
        IProvider<Tin, Tout> GetProvider<Tin, Tout>();

        void Register<Tin, Tout>(IProvider<Tin, Tout> provider);
    }
}
