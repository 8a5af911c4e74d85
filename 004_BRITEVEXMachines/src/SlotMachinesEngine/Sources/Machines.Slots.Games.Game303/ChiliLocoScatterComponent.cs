/*
 * Runs the scatter mini-game: when the state machine enters its Scatter state, the component
 * requests the mini-game result, animates each visible scatter icon with its own win value, shows
 * an end-of-bonus popup with the summed win, then resets the icons and resumes the state machine.
 * OnInitialize sets up the Scatter state's enter action and handler and caches the per-column
 * sounds and the fade overlay that the later steps read, so it has to run before any scatter
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Evtero;
using Evtero.Arithmetics;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Interfaces;
using ReelsEngine.BaseGame.StateMachine.Core;
using ReelsEngine.BaseGame.StateMachine.States;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Animation;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.Slots.Games.Game303
{
    public class ChiliLocoScatterComponent : SlotComponentBase
    {
        #region Constants

        private const string FadeObjectName = "yellow_popup";
        private const string ScatterSoundPattern = "scatter_{0}";

        private const string FadeOnState = "visible";
        private const string FadeOffState = "default";

        private const string ScatterTextName = "scatter_score";

        private const string SoundOffState = "stop";
        private const string SoundOnState = "play";
        private const string IconAnimOnState = "anim";
        private const string IconAnimOffState = "default";
        /// <summary>
        /// Milliseconds to hold after the last icon animation before the fade is hidden; it goes
        /// through TimeSpan.FromMilliseconds, so 3000 is a three-second pause.
        /// </summary>
        private const float WinResultDelay = 3000;

        #endregion

        #region Fields

        private readonly MachinesUIFactory _machinesUiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly GameSession _gameSession;
        private readonly ScatterMinigameRequestorComponent _scatterMinigameRequestor;

        /// <summary>
        /// Keyed by reel column 0 to SlotColumns-1 and filled in OnInitialize; ShowIconsAnimation
        /// looks a sound up by the reel of each scatter icon.
        /// </summary>
        private Dictionary<int, SceneObject> _scatterSounds;
        private SceneObject _fade;

        #endregion

        #region Constructors

        public ChiliLocoScatterComponent(MachinesUIFactory machinesUiFactory, IOverlayFactory loadingOverlayFactory, GameSession gameSession, ScatterMinigameRequestorComponent scatterMinigameRequestor)
        {
            _machinesUiFactory = machinesUiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _gameSession = gameSession;
            _scatterMinigameRequestor = scatterMinigameRequestor;
        }

        #endregion

        #region Game events handlers

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Entering the Scatter state first stops the anticipator animations, built from the
            // game's anticipation config.
            StateMachine.Scatter.EnterAction = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>().BuildStopAnticipatorAnimations(GameEnvironment.GameConfig.AnticipationConfig);

            StateMachine.Scatter.ParamedEntered += OnScatterEntered;

            _scatterSounds = new Dictionary<int, SceneObject>();
            for (var i = 0; i < Params.SlotColumns; i++)
            {
                // With five columns this looks up scatter_0 to scatter_4 by breadth-first search
                // from the root scene.
                _scatterSounds[i] = GameEnvironment.RootScene.BFSearch<SceneObject>(string.Format(ScatterSoundPattern, i));
            }
            _fade = GameEnvironment.RootScene.BFSearch<SceneObject>(FadeObjectName);
        }

        private async void OnScatterEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // If the request yields null, the animation and popup are skipped, but the flag below
            // is still cleared and the state machine is still resumed, so it does not stay paused.
            var responce = await _scatterMinigameRequestor.DoRequest();
            if (responce != null)
            {
                var affectedIcons = await ShowIconsAnimation(current, responce);

                await ShowFinalPopup(responce);
                ResetIcons(affectedIcons);
            }
            // Clearing the flag on the current response before Resume marks this scatter as
            // handled for whatever the state machine runs next.
            StateMachine.Scatter.CurrentResponse.IsScatter = false;
            StateMachine.Resume();
        }

        #endregion

        #region Scatter implementation

        /// <summary>
        /// Returns the icon scene objects it animated, so that ResetIcons can put them back to
        /// their default state afterwards.
        /// </summary>
        private async Task<List<SceneObject>> ShowIconsAnimation(SpinResponseEx current, SpinMiniGameWinResponse responce)
        {
            var affectedIcons = GetAffectedScatterIcons(current);

            int i = 0;
            var sceneObjects = new List<SceneObject>();
            _fade.PostStateMachineEvent(FadeOnState);
            foreach (var tuple in affectedIcons)
            {
                var reelIndex = tuple.Item1;
                var iconIndex = tuple.Item2;
                // Takes the icon model entry for the first configured scatter icon on this reel.
                // Its first component is cast to SceneObject, which holds the score labels and
                // plays the icon animation.
                var icon = GameEnvironment.IconModel.Icon(reelIndex, Params.ScatterIcons[0], true);
                var sceneObject = (SceneObject)icon.Components.All[0];
                sceneObjects.Add(sceneObject);
                var entity = GameEnvironment.ReelEngine.GetStopedEntity(reelIndex, iconIndex);
                GameEnvironment.ReelEngine.StartAnimation(entity, "repeated");

                var textLabels = sceneObject.FindAllById<TextSceneObject>(ScatterTextName);
                foreach (var textLabel in textLabels)
                {
                    // Each label named scatter_score shows the i-th possible win, where i counts
                    // icons in scan order. With scatters at (0,1) and (2,0), the first icon shows
                    // PossibleWins[0] and the second shows PossibleWins[1].
                    textLabel.Text = responce.PossibleWins[i].ToCommaSeparatedString();
                }
                i++;

                // Posting stop before play restarts the column's sound, even if it is still
                // playing.
                _scatterSounds[reelIndex].PostStateMachineEvent(SoundOffState);
                _scatterSounds[reelIndex].PostStateMachineEvent(SoundOnState);
                // Awaiting each icon's animation makes the icons animate one after another, not
                // all at once.
                await sceneObject.PostStateMachineEventAsync(IconAnimOnState);
            }
            await GameTimer.Wait(TimeSpan.FromMilliseconds(WinResultDelay));

            _fade.PostStateMachineEvent(FadeOffState);
            return sceneObjects;
        }

        private async Task ShowFinalPopup(SpinMiniGameWinResponse responce)
        {
            SetViewContext(GameViewContext);
            // For wins of 100, 250 and 50 this gives 400, which goes to the popup and to both
            // events below.
            var pointsWin = responce.PossibleWins.Sum();

            var result = await this.CreateAndShowPopup<SharingPopupResult>(_loadingOverlayFactory, () =>
                {
                    return _machinesUiFactory
                        .CreateAndInitialize<EndScatterBonusPopup>(ResourceManager)
                        .WithPointsWin(pointsWin);
                }, null, null);

            // The sharing event is sent only when the popup completed with Share. The win events
            // below are dispatched either way.
            if (result.IsCompleted && result.Result == SharingPopupResult.Share)
            {
                var game = _gameSession.Games.GetById(GameId);

                DispatchBubblingEvent(new GiftSharingEvent(new MiniBonusGameSharing((long)pointsWin, game.Name, game.GameId)));
            }

            Parent.DispatchDivingEvent(new WinAmountEvent(pointsWin));
            Parent.DispatchDivingEvent(new ScatterMinigameEndedEvent(pointsWin, StateMachine.MakeRequest.CurrentResponse.WinType));
        }

        private void ResetIcons(IEnumerable<SceneObject> affectedIcons)
        {
            // Stops the "repeated" reel animations started for each scatter entity.
            GameEnvironment.ReelEngine.StopAllAnimations();
            foreach (var icon in affectedIcons)
            {
                icon.PostStateMachineEvent(IconAnimOffState);
            }
        }

        /// <summary>
        /// Collects (column, row) pairs for every visible cell that holds any configured scatter
        /// icon. The scan runs column by column, rows in index order, and that order decides which
        /// win each icon shows.
        /// </summary>
        private IEnumerable<Tuple<int, int>> GetAffectedScatterIcons(SpinResponseEx current)
        {
            var lst = new List<Tuple<int, int>>();

            for (int i = 0; i < Params.SlotColumns; i++)
            {
                for (int j = 0; j < current.ViewReels[i].Count; j++)
                {
                    if (Params.ScatterIcons.Contains(current.ViewReels[i][j]))
                    {
                        lst.Add(new Tuple<int, int>(i, j));
                    }
                }
            }

            // Tuple compares by value, so Distinct drops any repeated pair. The result is deferred
            // and is enumerated once by the caller's loop.
            return lst.Distinct();
        }

        #endregion
    }
}
