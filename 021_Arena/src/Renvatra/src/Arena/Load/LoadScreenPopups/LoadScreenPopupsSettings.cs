/*
 * Holds the load-screen popup switches. IsEnabled is read once from the dynamic config key
 * preloader:allow_showing_popups and is false when the key is missing. IsReadyToShow is a settable
 * flag that raises ReadyToShowChanged only when its value actually changes.
 */
using System;
using DynamicConfig;

namespace BRITEVEX.Arena.Load.LoadScreenPopups
{
    public class LoadScreenPopupsSettings: ILoadScreenPopupsSettings
    {
        public bool IsEnabled { get; }

        private bool _isReadyToShow;
        /// <summary>
        /// Starts as an empty delegate, so the setter can raise it without a null check.
        /// </summary>
        public event Action ReadyToShowChanged = () => { };

        public LoadScreenPopupsSettings(IDynamicConfig dynamicConfig)
        {
            if (!dynamicConfig.TryGet<bool>("preloader:allow_showing_popups", out var enabled))
            {
                enabled = false;
            }
            IsEnabled = enabled;
        }

        public bool IsReadyToShow
        {
            get { return _isReadyToShow; }
            set
            {
                if (_isReadyToShow != value)
                {
                    _isReadyToShow = value;
                    ReadyToShowChanged();
                }
            }
        }
    }
}
