/*
 * Abstract base for scatter minigames inside a slot game. It keeps the UI, overlay, session and
 * scatter requestor dependencies for subclasses. It runs an overridable asynchronous Init before
 * the base initialization. Between start and stop it listens to the Scatter state's entering and
 * entered events and forwards them to virtual hooks that do nothing by default. Helpers hide or
 * show an icon index through the reel engine.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.HistoryService;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game309;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Managers;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public abstract class InternalScatterMinigameComponent : SlotComponentBase
    {
        protected readonly MachinesUIFactory _uiFactory;
        protected readonly IOverlayFactory _overlayFactory;
        protected readonly GameSession _gameSession;
        protected readonly ScatterMinigameRequestorComponent _scatterMinigameRequestor;

        /// <summary>
        /// True when the response currently held by the MakeRequest state is a scatter.
        /// </summary>
        public bool IsScatterMiniGame { get { return StateMachine.MakeRequest.CurrentResponse.IsScatter; } }

        protected InternalScatterMinigameComponent(ScatterMinigameRequestorComponent scatterMinigameRequestor, MachinesUIFactory uiFactory, IOverlayFactory overlayFactory, GameSession gameSession)
        {
            _scatterMinigameRequestor = scatterMinigameRequestor;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _gameSession = gameSession;
        }

        /// <summary>
        /// Async void: base.OnInitialize runs only after Init's task completes, which can be after
        /// this method has returned to its caller.
        /// </summary>
        protected override async void OnInitialize()
        {
            await Init();
            base.OnInitialize();
        }

        protected override void OnStart()
        {
            // These subscriptions are removed in OnStop; starting twice without a stop would call
            // each handler twice.
            StateMachine.Scatter.ParamedEntering += ScatterEntering;
            StateMachine.Scatter.ParamedEntered += ScatterEntered;
        }

        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntering -= ScatterEntering;
            StateMachine.Scatter.ParamedEntered -= ScatterEntered;
        }

        protected virtual Task Init()
        {
            // Already completed, so by default the base initialization follows at once.
            return TaskUtils.CompletedTask;
        }

        protected virtual void ScatterEntering(SpinResponseEx current, SpinResponseEx previous)
        {

        }

        protected virtual void ScatterEntered(SpinResponseEx current, SpinResponseEx previous)
        {

        }

        protected virtual void ScatterExited()
        {

        }

        protected virtual void OnButtonTouchUp(SceneObject obj, int selectedIndex)
        {

        }

        protected void HideScatterIcons(int iconIndex)
        {
            GameEnvironment.ReelEngine.SetIconVisibility(iconIndex, false);
        }

        protected void ShowScatterIcons(int iconIndex)
        {
            GameEnvironment.ReelEngine.SetIconVisibility(iconIndex, true);
        }

        /// <summary>
        /// Collects children whose ids come from the pattern with consecutive indexes, stopping at
        /// the first id that is not found. With pattern "item_{0}" and children item_0, item_1 and
        /// item_3, only the first two are returned.
        /// </summary>
        private IList<T> GetAllChildByPattern<T>(SceneObject parent, string pattern, int startIndex = 0)  where T : class
        {
            var i = startIndex;
            var all = new List<T>();

            while (true)
            {
                var icon = parent.FindById<T>(string.Format(pattern, i));
                if (icon == null) break;

                all.Add(icon);
                i++;
            }

            return all;
        }
    }
}
