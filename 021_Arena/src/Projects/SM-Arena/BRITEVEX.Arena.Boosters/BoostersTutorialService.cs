/*
 * Tracks how far the player has got through the two-step boosters tutorial and creates each step.
 * GetState loads the progress into _currentState, from the local BoostersSettings when it already
 * says Completed or Skip and from the server otherwise, and both CanShow properties read that
 * field, so GetState needs to run before they mean anything. Each step getter builds the arrow
 * view, wraps it in a new step and then records the next state both in the settings and on the
 * server.
 */
using System;
using System.Threading.Tasks;
using XLog;
using SYDENOR.Common;
using Core;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Utils;
using Evtero.Ext;
using BRITEVEX.Arena.Panels.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Boosters;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.API.Settings;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Boosters.Views;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Model.Items;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Mabo;
using BRITEVEX.Shared.Network.Common;
using BRITEVEX.Shared.Network.Messages.Spin;
using BRITEVEX.Shared.Payments;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.Shared.Reels;
using BRITEVEX.Shared.Reels.Model;
using BRITEVEX.Shared.Room;
using BRITEVEX.Shared.Tournaments;
using CommonLog = BRITEVEX.Shared.Logging;

namespace BRITEVEX.Arena.Boosters
{
    public class BoostersTutorialService : IBoostersTutorialService
    {
        /// <summary>
        /// Players below level 5 are never offered either tutorial step.
        /// </summary>
        private const int LevelLimit = 5;

        private readonly SettingsApi _settingsApi;
        private readonly BoostersSettings _settings;
        private readonly UIFactory _uiFactory;
        private readonly NavigationStack _navigationStack;
        private readonly GameSession _gameSession;
        private readonly ExecutionStrategies _executionStrategies;
        private BoosterTutorialStates _currentState;

        public BoostersTutorialService(
            SettingsApi settingsApi,
            BoostersSettings settings,
            UIFactory uiFactory,
            NavigationStack navigationStack,
            GameSession gameSession,
            ExecutionStrategies executionStrategies)
        {
            _settingsApi = settingsApi;
            _settings = settings;
            _uiFactory = uiFactory;
            _navigationStack = navigationStack;
            _gameSession = gameSession;
            _executionStrategies = executionStrategies;
        }

        /// <summary>
        /// Shows can the first step tutorial.
        /// </summary>
        public bool CanShowFirstStep
        {
            get
            {
                return _gameSession.IsFeatureEnabled(GameFeature.Boosters) && 
                       _currentState == BoosterTutorialStates.Empty &&
                       _gameSession.UserInfo.level >= LevelLimit;
            }
        }

        /// <summary>
        /// Shows can the second step tutorial.
        /// </summary>
        public bool CanShowSecondStep
        {
            get
            {
                // The second step is allowed after the first was shown, and also when the first
                // was never shown.
                return _gameSession.IsFeatureEnabled(GameFeature.Boosters) &&
                       (_currentState == BoosterTutorialStates.Empty || _currentState == BoosterTutorialStates.ShowFirstStep) && 
                       _gameSession.UserInfo.level >= LevelLimit;
            }
        }

        /// <summary>
        /// Gets the booster tutorial state.
        /// </summary>
        public async Task GetState()
        {
            // A finished or skipped tutorial stored locally needs no server call and is treated as
            // Completed.
            if (_settings.TutorialState.Value == BoosterTutorialStates.Completed || _settings.TutorialState.Value == BoosterTutorialStates.Skip)
            {
                _currentState = BoosterTutorialStates.Completed;
                return;
            }

            try
            {
                _currentState = await _settingsApi.GetTutorialState();
                _settings.TutorialState.Value = _currentState;
            }
            catch
            {
                // Any failure to read the server state hides the tutorial by treating it as
                // Completed; the stored setting is left unchanged.
                _currentState = BoosterTutorialStates.Completed;
            }
        }

        /// <summary>
        /// Gets the first tutorial step.
        /// </summary>
        public async Task<IBoostersTutorialStep> GetFirstStep(ControllerBase controller, TopPanel topPanel)
        {
            var arrow = await InitializeArrow();
            // The factory returns the same arrow instance on every call.
            var tutorial = new BoostersTutorialFirstStep(_navigationStack, _gameSession, () => arrow, topPanel);
            // Moving to ShowFirstStep makes CanShowFirstStep false while CanShowSecondStep stays
            // true.
            await UpdateState(BoosterTutorialStates.ShowFirstStep);

            return tutorial;
        }

        /// <summary>
        /// Gets the second tutorial step.
        /// </summary>
        public async Task<IBoostersTutorialStep> GetSecondStep(PaymentPagePopup paymentPagePopup)
        {
            var arrow = await InitializeArrow();
            var tutorial = new BoostersTutorialSecondStep(_navigationStack, _gameSession, () => arrow, paymentPagePopup);
            // The state becomes Completed as soon as the second step is created, so neither step
            // can be offered again.
            await UpdateState(BoosterTutorialStates.Completed);

            return tutorial;
        }

        /// <summary>
        /// Initializes the arrow.
        /// </summary>
        private Task<BoostersTutorialArrow> InitializeArrow()
        {
            // The view is created through TaskUtils.Run, and both step getters await it before
            // building their step.
            return TaskUtils.Run(() =>
            {
                return _uiFactory.CreateAndInitialize<BoostersTutorialArrow>();
            });
        }

        /// <summary>
        /// Updates the state.
        /// </summary>
        private Task UpdateState(BoosterTutorialStates state)
        {
            // The field and the setting change before the server call starts, so they move on
            // whatever that call does; the call runs under the IgnoreException<AppException>
            // strategy of _executionStrategies.
            _currentState = _settings.TutorialState.Value = state;

            return Exec.AsyncBlock(() => _settingsApi.UpdateTutorialState(state))
                .With(func => _executionStrategies.IgnoreException<AppException>(func))
                .Build();
        }
    }
}
