/*
 * Entry point for the autospin UI. It decides whether a game offers autospins and supplies the
 * menu values from dynamic config. It turns start and stop into aggregator events that
 * AutospinComponent consumes, and shows a one-time screen-lock info popup.
 */
using System.Linq;
using System.Threading.Tasks;
using DynamicConfig;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.UI.Popups.ScreenLock;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Settings;
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.Autospins
{
    public partial class AutospinFeature
    {
        /// <summary>
        /// Fallback menu with five entries: four fixed counts followed by until-bonus.
        /// </summary>
        readonly AutoSpinValue[] _defultValues = new AutoSpinValue[]
        {
            new AutoSpinValue(25),
            new AutoSpinValue(50),
            new AutoSpinValue(100),
            new AutoSpinValue(200),
            AutoSpinValue.UntilBonus,
        };

        private readonly GameSession _gameSession;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly MiniGameFactory _miniGameFactory;
        private readonly RenvatraAnalytics _analytics;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly GamerSettings _settings;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly UIFactory _uiFactory;

        public AutospinFeature(GameSession gameSession, 
            IDynamicConfig dynamicConfig, 
            MiniGameFactory miniGameFactory,
            RenvatraAnalytics analytics,
            MachinesEventAggregator machinesEventAggregator,
            GamerSettings settings,
            IOverlayFactory loadingOverlayFactory, 
            UIFactory uiFactory)
        {
            this._gameSession = gameSession;
            this._dynamicConfig = dynamicConfig;
            this._miniGameFactory = miniGameFactory;
            this._analytics = analytics;
            this._machinesEventAggregator = machinesEventAggregator;
            this._settings = settings;
            this._loadingOverlayFactory = loadingOverlayFactory;
            this._uiFactory = uiFactory;
        }

        /// <summary>
        /// Autospins are available only when the SecretAutoPlay feature is on and the game id is
        /// not in the "autospins:ignore_games" config list.
        /// </summary>
        public bool IsAutospinEnable(int gameId)
        {
            if (this._gameSession.IsFeatureEnabled(GameFeature.SecretAutoPlay))
            {
                var list = this._dynamicConfig.GetListOf<int>("autospins:ignore_games");
                if (list.Contains(gameId))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        public AutoSpinValue[] GetAutospinValues(int gameId)
        {
            var dynamicConfigValues = this._dynamicConfig.GetListOf<string>("autospins:values");
            // Exactly five config entries are required. Any other count returns the defaults
            // unchanged.
            if (dynamicConfigValues.Count != 5)
            {
                return _defultValues;
            }

            var values = new AutoSpinValue[5];
            for (var i = 0; i < dynamicConfigValues.Count; i++)
            {
                int v;
                // An entry that parses as an integer becomes a fixed count; anything else becomes
                // until-bonus. For example, ["10","20","50","100","x"] yields 10, 20, 50, 100 and
                // until-bonus.
                if (int.TryParse(dynamicConfigValues[i], out v))
                {
                    values[i] = new AutoSpinValue(v);
                }
                else
                {
                    values[i] = AutoSpinValue.UntilBonus;
                }
            }

            // For a game with no minigame and no external bonus, until-bonus entries are removed,
            // so the example above returns four values.
            var has = _hasExternalBonus || this._miniGameFactory.IsMinigameExists(gameId);
            if (!has)
            {
                values = values.Where(v => !v.SpinUntilBonus).ToArray();
            }

            return values;
        }

        public void BeginAutospin(AutoSpinValue value)
        {
            // Tracks a path such as "/auto-spin/start-auto-spin/50-package" or
            // "/auto-spin/start-auto-spin/until-bonus".
            this._analytics.TrackUI("/auto-spin/start-auto-spin/" + (value.SpinUntilBonus ? "until-bonus" : (value.Value + "-package")));
            this._machinesEventAggregator.BeginAutoSpin.OnNext(value);
        }

        public void StopAutospin()
        {
            this._analytics.TrackUI("/auto-spin/stop-auto-spin/");
            // EndAutoSpin is handled by AutospinComponent as a user stop. Stop is published
            // afterwards.
            this._machinesEventAggregator.EndAutoSpin.OnNext(Unit.Nothing);
            this._machinesEventAggregator.Stop.OnNext(Unit.Nothing);
        }

        /// <summary>
        /// Returns true only if the info popup was shown, which happens when screen lock is off and
        /// the player has not seen the info yet.
        /// </summary>
        public async Task<bool> ShowAutospinInfo(ControllerBase controller)
        {
            this._analytics.TrackUI("/auto-spin/start-auto-spin/");

            if (!this._settings.ScreenLockDuringAutospin.Value && !this._settings.HasSeenScreenLockInfo.Value)
            {
                await ShowInfoPopup(controller);
                return true;
            }

            return false;
        }

        async Task ShowInfoPopup(ControllerBase controller)
        {
            // The seen flag is set before the popup is awaited, so it is marked as seen even if
            // the popup never completes.
            this._settings.HasSeenScreenLockInfo.Value = true;
           await controller.CreateAndShowPopup<Unit>(this._loadingOverlayFactory, () => CreateScreenLockPopup());
        }

        private Popup<Unit> CreateScreenLockPopup()
        {
            return this._uiFactory.CreateAndInitialize<ScreenLockPopup>();
        }
    }
}
