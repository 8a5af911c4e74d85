/*
 * Keeps the platform window's screen awake while autospins run, unless the player's
 * screen-lock-during-autospin setting is on. The autospin start and stop events from the slot
 * state and the setting's change event all write the same KeepScreenOn flag, and disposal clears
 * it.
 */
using Evtero;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Machines.Slots.Components.Autospins
{
    class ScreenLockComponent : SlotComponentBase
    {
        private readonly Game _game;
        private readonly GamerSettings _settings;

        public ScreenLockComponent(Game game, GamerSettings settings)
        {
            _game = game;
            _settings = settings;
        }

        protected override void OnStart()
        {
            GameEnvironment.SlotState.StartAutospins += OnStartAutospins;
            GameEnvironment.SlotState.StopAutospins += OnStopAutospins;
            _settings.ScreenLockDuringAutospin.ValueChanged += ScreenLockValueChanged;
        }

        protected override void OnStop()
        {
            _settings.ScreenLockDuringAutospin.ValueChanged -= ScreenLockValueChanged;
        }

        protected override void OnDispose()
        {
            _game.Platform.Window.KeepScreenOn = false;
        }

        private void OnStartAutospins()
        {
            // The setting is inverted: when screen lock is enabled, KeepScreenOn is false, so the
            // device may lock during autospins.
            _game.Platform.Window.KeepScreenOn = !_settings.ScreenLockDuringAutospin.Value;
        }

        private void OnStopAutospins()
        {
            _game.Platform.Window.KeepScreenOn = false;
        }

        /// <summary>
        /// A change made while idle is only stored; the next StartAutospins reads the new value.
        /// </summary>
        private void ScreenLockValueChanged(bool screenLockEnabled)
        {
            if (GameEnvironment.SlotState.IsAutospins)
            {
                _game.Platform.Window.KeepScreenOn = !screenLockEnabled;
            }
        }
    }
}
