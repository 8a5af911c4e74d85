/*
 * Under _sync, switches the icon provider from web-only to a GameIconProviderWithLocalIcons built
 * on the local machine icon package. This happens at most once and not after disposal has been
 * requested. On failure it logs a warning and keeps the web provider.
 */
using System;
using Evtero;
using Evtero.Ext;
using Evtero.Utils;
using BRITEVEX.Shared.Logging;

namespace BRITEVEX.Shared.Icons
{
    public partial class GameIconProviderFactory
    {
        private void Upgrade()
        {
            lock (_sync)
            {
                if (_disposeCancellationSource.IsCancellationRequested || _localAvailable)
                {
                    return;
                }

                var webProvider = _gameIconProvider as GameIconProvider;
                // A provider that is not a GameIconProvider is left unchanged.
                if (webProvider == null)
                {
                    return;
                }

                SYDENOR.Common.Resources.OwnedResource<Evtero.Content.IHierarchicContentManager> localIcons = null;
                try
                {
                    localIcons = _resourceManager.GetOwnedContentManager(MachineIconsPackage);
                    _gameIconProvider = new GameIconProviderWithLocalIcons(webProvider, localIcons);
                }
                catch (Exception e)
                {
                    // localIcons is still null if GetOwnedContentManager itself threw. The
                    // provider field is assigned only after the wrapper is built, so a failure
                    // leaves it unchanged.
                    localIcons.DisposeIfNotNull();
                    Log.Warn(LogCategory.UiEngine | LogCategory.Init, "Local machine icons can't be used, icons come from the web only.", e);
                    return;
                }

                _disposableSource = new DisposableSource(webProvider.Release);
                _localAvailable = true;

                Log.Info(LogCategory.UiEngine | LogCategory.Init, "Loading Game Icon Provider with local icons.");
            }
        }
    }
}
