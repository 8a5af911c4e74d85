/*
 * Keeps a thread-safe registry of canvas factories keyed by string id. Unregistering removes a
 * factory and disposes it. Dispose logs a warning for each factory still registered, disposes it
 * and then clears the registry.
 */
using XLog;
using Core.Utils;
using Evtero.Ext;

namespace SYDENOR.Common.View.CanvasFactory
{
	public class CanvasFactoryProvider : ICanvasFactoryProvider, ICanvasFactoryRegister
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("CanvasFactoryProvider");

        private readonly ConcurrentDictionary<string, ICanvasFactory> factoriesMap = new ConcurrentDictionary<string, ICanvasFactory>();

        public ICanvasFactory ResolveFactory(string id)
		{
			// An unknown id returns null.
			factoriesMap.TryGetValue(id, out ICanvasFactory factory);
            return factory;
		}

		public void RegisterFactoryWithId(string id, ICanvasFactory provider)
		{
			// A second registration under an existing id is ignored and the first factory stays.
			// TryAdd never replaces an existing entry either.
			if (!factoriesMap.ContainsKey(id))
			{
				factoriesMap.TryAdd(id, provider);
			}
		}

		public void UnRegisterFactory(string id)
		{
			factoriesMap.TryRemove(id, out ICanvasFactory factory);
			factory?.DisposeIfNotNull();
		}

		public void Dispose()
		{
			foreach (var key in factoriesMap.Keys)
			{
			    Log.Warn($"Factory with key {key} was not unregistered!");
                factoriesMap.TryGetValue(key, out ICanvasFactory factory);
				factory?.DisposeIfNotNull();
			}

			factoriesMap.Clear();
		}
	}
}
