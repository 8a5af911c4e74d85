/*
 * Checks whether a feature icon's assets are ready and reports through the ready or not-ready
 * callback; it is disposable and also has a separate Destroy.
 */
namespace BRITEVEX.Arena.Panels.Bottom
{
    using System;

    using BRITEVEX.Arena.UiConfigurations.Settings;
    
    public interface IFeatureIconResourceChecker : IDisposable
    {
        void Check(FeatureIcon featureIcon, Action onAssetsReady, Action onAssetsNotReady);
        void Destroy();
    }
}
