/*
 * Keeps one provider per input/output type pair, keyed by the full name of the closed
 * IProvider<Tin, Tout> type. Register throws on a duplicate pair, and GetProvider throws
 * KeyNotFoundException when nothing was registered.
 */
namespace ReelsEngine.BaseGame.ReelNetAPI
{
    using System.Collections.Generic;

    public class ProviderFactory : IProviderFactory
    {
        private readonly Dictionary<string, IProvider> _map;

        public ProviderFactory()
        {
            _map = new Dictionary<string, IProvider>();
        }

        public IProvider<Tin, Tout> GetProvider<Tin, Tout>()
        {
            return _map[MakeHash<Tin, Tout>()] as IProvider<Tin, Tout>;
        }

        public void Register<Tin, Tout>(IProvider<Tin, Tout> provider)
        {
            _map.Add(MakeHash<Tin, Tout>(), provider);
        }

        private string MakeHash<Tin, Tout>()
        {
            return typeof(IProvider<Tin, Tout>).FullName;
        }
    }
}
