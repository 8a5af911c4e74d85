/*
 * Runs a pick-one scatter minigame on top of the reels. When the state machine enters its Scatter
 * state, a panel of buttons is placed over each scatter symbol on the stopped reels, and tapping a
 * button sends a request whose result decides the win. Init builds the panel and wires the
 * buttons, OnStart and OnStop attach and detach the Scatter state handlers, ScatterEntering
 * positions the still-hidden buttons, and ScatterEntered reveals them. The touch handler then runs
 * the rest in order: it blocks input, awaits the request, plays the win and dim animations, shows
 * the result popup, and finally restarts or resumes the state machine. The button list is shared
 * state: its order decides button placement, the pick index sent in the request, and the index
 * read from PossibleWins.
 */
#region using directives



#endregion

namespace BRITEVEX.Machines.Slots.Games.Common
{
    #region using directives

    using System.Linq;
    using System.Reactive.Linq;
    using System.Threading.Tasks;
    using Evtero;
    using Evtero.Components;
    using Evtero.Ext;
    using Evtero.Scene;
    using Evtero.SceneV2.Widgets;
    using ReelsEngine.Components;
    using SYDENOR.Common.Components.Factories;
    using SYDENOR.Common.Components.Pools;
    using Core.Controllers.Infra.Events;
    using SYDENOR.Common.DataLayer.Repositories;
    using SYDENOR.Common.UI;
    using BRITEVEX.Machines.Controllers.Events;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Games.Game309;
    using BRITEVEX.Machines.UI;
    using BRITEVEX.Shared;
    using BRITEVEX.Shared.Common.Model;
    using BRITEVEX.Shared.Common.Views.Overlays;
    using BRITEVEX.Shared.Gifts.Model.Sharings;
    using BRITEVEX.Shared.Tournamania.Views;

    #endregion

    /// <summary>
    /// Subclasses customize the minigame through the virtual hooks below; the base class owns the
    /// full tap-to-result sequence.
    /// </summary>
    public abstract class ExternalScatterMinigameComponent : SlotComponentBase
    {
        #region States

        /// <summary>
        /// Format pattern for button ids, so index 0 becomes "item_0", index 1 becomes "item_1",
        /// and so on.
        /// </summary>
        protected const string SCATTER_OBJECT_NAME = "item_{0}";

        /// <summary>
        /// Event names posted to scene objects' state machines to switch their visual or sound
        /// states.
        /// </summary>
        protected const string _stateUp = "up";
        protected const string _stateWin = "win";
        protected const string _stateDimmed = "dimmed";
        protected const string _stateDefault = "default";
        protected const string _statePlay = "play";
        protected const string _stateOn = "on";
        protected const string _stateOff = "off";

        #endregion

        #region Common statefields

        protected readonly MachinesUIFactory _uiFactory;
        protected readonly IOverlayFactory _overlayFactory;
        protected readonly GameSession _gameSession;
        protected readonly ScatterBottomPanelComponent _defaultBottomPanelComponent;
        /// <summary>
        /// Sends the chosen button index and returns the minigame result, or null.
        /// </summary>
        protected readonly ScatterMinigameRequestorComponent _scatterMinigameRequestor;

        /// <summary>
        /// Scatter symbol id, taken from the first entry of Params.ScatterIcons; only this id is
        /// matched on the reels and hidden or shown there.
        /// </summary>
        protected int _scatterIconIndex;

        protected SceneObject _scatterPanel;
        protected SceneObject _scatterPopupIconHolder;

        protected SceneObject _soundBg;
        protected SceneObject _soundClick;
        protected SceneObject _soundWin;

        /// <summary>
        /// A button's position in this list is its pick index, used for the request and for
        /// PossibleWins lookups.
        /// </summary>
        protected System.Collections.Generic.List<Button> _scatterIconsWithButtons = new System.Collections.Generic.List<Button>();

        #endregion

        #region property

        public bool IsScatterMiniGame
        {
            // Read from the current spin response; the touch handler clears it before restarting
            // the state machine.
            get { return this.StateMachine.MakeRequest.CurrentResponse.IsScatter; }
        }

        #endregion

        #region costructor

        protected ExternalScatterMinigameComponent(
            ScatterMinigameRequestorComponent scatterMinigameRequestor,
            MachinesUIFactory uiFactory,
            IOverlayFactory overlayFactory,
            GameSession gameSession,
            ScatterBottomPanelComponent defaultBottomPanelComponent)
        {
            this._scatterMinigameRequestor = scatterMinigameRequestor;
            this._uiFactory = uiFactory;
            this._overlayFactory = overlayFactory;
            this._gameSession = gameSession;

            this._defaultBottomPanelComponent = defaultBottomPanelComponent;
        }

        #endregion

        #region lifecycle

        protected override void OnInitialize()
        {
            this.Init();

            base.OnInitialize();
        }

        protected virtual void Init()
        {
            // The holder the panel is attached to while the minigame is showing; the panel is not
            // attached here.
            this._scatterPopupIconHolder = this.GameEnvironment.RootScene.FindById<SceneObject>("lines_holder");

            // The panel is created once and reused each round; ShowScatterPanel and
            // HideScatterPanel only add it to or remove it from the holder.
            this._scatterPanel = this._uiFactory.CreateAndInitialize<ScatterIconsPopup>(this.ResourceManager);
            this._soundBg = this._scatterPanel.FindById<SceneObject>("bg_sound");
            this._soundClick = this._scatterPanel.FindById<SceneObject>("click_sound");

            // First() throws if ScatterIcons is empty, so at least one scatter id must be
            // configured.
            this._scatterIconIndex = this.Params.ScatterIcons.First();
            this._scatterIconsWithButtons = this.GetAllChildByPattern<Button>(this._scatterPanel, SCATTER_OBJECT_NAME).ToList();

            foreach (var scatterIconsWithButton in this._scatterIconsWithButtons)
            {
                // Every button shares one handler, which recovers the pick index by looking up the
                // sender in the list.
                scatterIconsWithButton.TouchUp += this.OnButtonTouchUp;
            }

            this.SetViewContext(this.GameViewContext);
        }

        /// <summary>
        /// Probes child ids built from consecutive indices and stops at the first missing one. For
        /// example, with item_0, item_1 and item_3 present, the result is two items and item_3 is
        /// ignored. If the startIndex id is missing, the result is empty.
        /// </summary>
        protected System.Collections.Generic.IList<T> GetAllChildByPattern<T>(SceneObject parent, string pattern, int startIndex = 0)
            where T : class
        {
            var itemIndex = startIndex;
            var results = new System.Collections.Generic.List<T>();
            T item;

            do
            {
                var itemName = string.Format(pattern, itemIndex);
                item = parent.FindById<T>(itemName);

                if (item != null)
                {
                    results.Add(item);
                    itemIndex++;
                }
            }
            while (item != null);

            return results;
        }

        /// <summary>
        /// Returns every button to its default state; the touch handler calls this on both the win
        /// path and the null-result path.
        /// </summary>
        protected virtual void ScatterExited()
        {
            this.ResetScatterStates();
        }

        protected override void OnStart()
        {
            // Handlers attached here are removed in OnStop, so a stop-start cycle does not
            // register them twice.
            this.StateMachine.Scatter.ParamedEntering += this.ScatterEntering;
            this.StateMachine.Scatter.ParamedEntered += this.ScatterEntered;
        }

        protected override void OnStop()
        {
            this.StateMachine.Scatter.ParamedEntering -= this.ScatterEntering;
            this.StateMachine.Scatter.ParamedEntered -= this.ScatterEntered;
        }

        #endregion

        #region scatter states

        protected virtual void ScatterEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // Buttons become visible and touchable only after ScatterEntering has positioned them,
            // and the reel scatter symbols are hidden so the buttons stand in their place.
            this.ShowPopupScatterItems();
            this.MakePopupScatterItemsTouchable();
            this.HideScatterIcons();
        }

        protected virtual void ScatterEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            // The panel is attached with its buttons hidden and inert, so no tap can arrive before
            // the buttons are placed.
            this.MakePopupScatterItemsUntouchable();
            this.HidePopupScatterItems();
            this.ShowScatterPanel();

            if (this._soundBg != null)
            {
                this._soundBg.PostStateMachineEvent(_stateOn);
            }

            this.SetScatterButtonsPosition(current);
        }

        /// <summary>
        /// Walks reels in column order (reel i, row j), and each cell holding the scatter id takes
        /// the next button in list order. For example, with view reels [[5,2],[3,5]] and scatter id
        /// 5, button 0 goes to cell (0,0) and button 1 to cell (1,1). Buttons beyond the number of
        /// scatter cells keep their previous positions. The list must hold at least as many buttons
        /// as there are scatter cells.
        /// </summary>
        protected void SetScatterButtonsPosition(SpinResponseEx current)
        {
            Vector2D startSlotPos = this.GameEnvironment.RootScene.FindById<SceneObject>("slot_start").Model.Position;
            int selectedScatterCount = 0;
            var reels = current.ViewReels;

            for (int i = 0; i < reels.Count; i++)
            {
                for (int j = 0; j < reels[i].Count; j++)
                {
                    if (reels[i][j] == this._scatterIconIndex)
                    {
                        var entity = this.GameEnvironment.ReelEngine.GetStopedEntity(i, j);

                        // Uses the stopped entity's position component, then offsets it by
                        // slot_start's position.
                        var currentPosition = entity.Get<Vector2D>(
                            this.GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(
                                ReelsEngine.Components.ComponentNames.Position));

                        var button = this._scatterIconsWithButtons[selectedScatterCount++];
                        button.Model.Position = currentPosition + startSlotPos;
                    }
                }
            }
        }

        protected virtual async void OnButtonTouchUp(SceneObject obj, Evtero.Input.Touch arg1, Evtero.Input.Touch ag2)
        {
            // This index is both the request argument and the key into PossibleWins further down.
            var index = this._scatterIconsWithButtons.IndexOf((Button)obj);

            // Block scatter buttons touching
            this.MakePopupScatterItemsUntouchable();

            if (this._soundClick != null)
            {
                this._soundClick.PostStateMachineEvent(_statePlay);
            }

            // Send scatter request
            var task = this._scatterMinigameRequestor.DoRequest(index);
            var bonusResult = await task;

            // A non-null result plays the win sequence; a null result removes the panel, restores
            // the reel icons and resumes the state machine without a win.
            if (bonusResult != null)
            {
                // The win animation finishes before the other buttons dim, because each await
                // completes before the next step starts.
                await this.StartWinAnimation(bonusResult, obj, index);

                // Start dim animation for another items
                await this.StartDimAnimantion(bonusResult, index);

                // Show result
                await GameTimer.Wait(1500);

                // Stop bg scatter sound
                if (this._soundBg != null)
                {
                    this._soundBg.PostStateMachineEvent(_stateOff);
                }

                // The current spin response is reused and handed back to DoStart instead of
                // building a new response.
                var bonusResponse = this.StateMachine.MakeRequest.CurrentResponse;

                // Set win
                var totalWin = bonusResult.PossibleWins[index];

                // Only WinType is copied onto the response; the picked amount goes to the popup
                // and the bottom panel in ShowScatterResult.
                bonusResponse.WinType = bonusResult.WinType;

                // Show message
                await this.ShowScatterResult(totalWin);

                // Clearing the flag before DoStart makes IsScatterMiniGame report false for the
                // restarted response.
                bonusResponse.IsScatter = false;
                this.StateMachine.DoStart(bonusResponse);
            }
            else
            {
                this.ShowScatterIcons();
                this.HideScatterPanel();
                this.StateMachine.Resume();
            }

            // Runs after either DoStart or Resume, so the buttons reset to default whichever path
            // was taken.
            this.ScatterExited();
        }

        protected void ShowScatterPanel()
        {
            // Both null checks let show and hide pass silently if the holder or the panel was not
            // found.
            if ((this._scatterPopupIconHolder != null) && (this._scatterPanel != null))
            {
                this._scatterPopupIconHolder.AddChild(this._scatterPanel);
            }
        }

        protected void HideScatterPanel()
        {
            if ((this._scatterPopupIconHolder != null) && (this._scatterPanel != null))
            {
                this._scatterPopupIconHolder.RemoveChild(this._scatterPanel);
            }
        }

        #endregion

        #region scatter popup items

        protected void ShowPopupScatterItems()
        {
            foreach (Button button in this._scatterIconsWithButtons)
            {
                button.Visible = true;
            }
        }

        protected void MakePopupScatterItemsTouchable()
        {
            foreach (Button button in this._scatterIconsWithButtons)
            {
                button.IsTouchable = true;
            }
        }

        protected void HidePopupScatterItems()
        {
            foreach (Button button in this._scatterIconsWithButtons)
            {
                button.Visible = false;
            }
        }

        protected void MakePopupScatterItemsUntouchable()
        {
            foreach (Button button in this._scatterIconsWithButtons)
            {
                button.IsTouchable = false;
            }
        }

        #endregion

        #region scatter icons

        protected void HideScatterIcons()
        {
            // Hides every reel cell showing the scatter id; ShowScatterIcons reverses this.
            LilGenieReelEngineExtension.SetIconVisibility(this.GameEnvironment.ReelEngine, this._scatterIconIndex, false);
        }

        protected void ShowScatterIcons()
        {
            LilGenieReelEngineExtension.SetIconVisibility(this.GameEnvironment.ReelEngine, this._scatterIconIndex, true);
        }

        #endregion

        #region animations

        /// <summary>
        /// The score text is set before the win state is posted, so the animation shows the picked
        /// value.
        /// </summary>
        protected virtual async Task StartWinAnimation(SpinMiniGameWinResponse response, SceneObject button, int selectedIndex)
        {
            this.SetScoreText(button, response.PossibleWins[selectedIndex]);
            if (this._soundWin != null)
            {
                this._soundWin.PostStateMachineEvent(_statePlay);
            }

            await button.PostStateMachineEventAsync(_stateWin);
        }

        /// <summary>
        /// Reveals and dims every unpicked button at the same time and waits for all of them.
        /// PossibleWins needs an entry for each button index.
        /// </summary>
        protected virtual async Task StartDimAnimantion(SpinMiniGameWinResponse response, int selectedIndex)
        {
            var animationTask = new System.Collections.Generic.List<Task>();

            if (this._scatterIconsWithButtons.Any())
            {
                for (int i = 0; i < this._scatterIconsWithButtons.Count; i++)
                {
                    if (i != selectedIndex)
                    {
                        var obj = this._scatterIconsWithButtons[i];
                        this.SetScoreText(obj, response.PossibleWins[i]);
                        animationTask.Add(obj.PostStateMachineEventAsync(_stateDimmed));
                    }
                }
            }

            await Task.WhenAll(animationTask);
        }

        /// <summary>
        /// The same formatted value goes into every win_txt and dimmed_txt label, so either visual
        /// state shows the amount.
        /// </summary>
        protected virtual void SetScoreText(SceneObject obj, double score)
        {
            var labels = obj.FindAllById<TextSceneObject>("win_txt");
            foreach (var label in labels)
            {
                label.Text = string.Format("{0}", Evtero.Ext.TypeExtensions.ToCommaSeparatedStringWithFractional(score));
            }

            var dimmedLabels = obj.FindAllById<TextSceneObject>("dimmed_txt");
            foreach (var label in dimmedLabels)
            {
                label.Text = string.Format("{0}", Evtero.Ext.TypeExtensions.ToCommaSeparatedStringWithFractional(score));
            }
        }

        protected virtual void ResetScatterStates()
        {
            foreach (Button scatterWithButton in this._scatterIconsWithButtons)
            {
                scatterWithButton.PostStateMachineEvent(_stateDefault);
            }
        }

        /// <summary>
        /// Waits for the popup to close, then removes the panel, restores the reel icons and
        /// reports the win. The bottom panel receives the scatter win plus the response's
        /// WinAmount; for example, 500 and 200 show as 700.
        /// </summary>
        protected virtual async Task ShowScatterResult(double totalWin)
        {
            var result = await this.CreateAndShowPopup<SharingPopupResult>(
                this._overlayFactory,
                () => this._uiFactory.CreateAndInitialize<LilGenieScatterPopup>(this.ResourceManager)
                           .SetScatterPage()
                           .WithTotalWinText(Evtero.Ext.TypeExtensions.ToCommaSeparatedStringWithFractional(totalWin)));

            this.ShowScatterIcons();
            this.HideScatterPanel();

            this.Parent.DispatchDivingEvent(new WinAmountEvent(totalWin));
            this._defaultBottomPanelComponent.SetTotalWin(totalWin + this.StateMachine.MakeRequest.CurrentResponse.WinAmount);

            // The share and end events are sent only if the popup task completed; a Share choice
            // sends a sharing event first, followed by the end event.
            if (result.IsCompleted)
            {
                var movingBallGame = this._gameSession.Games.GetById(this.GameId);
                if (result.Result == SharingPopupResult.Share)
                {
                    // The (long) cast drops the fractional part, so 12.9 is shared as 12.
                    this.Parent.DispatchBubblingEvent(
                        new GiftSharingEvent(new MiniBonusGameSharing((long)totalWin, movingBallGame.Name, movingBallGame.GameId)));
                }

                this.Parent.DispatchDivingEvent(
                    new ScatterMinigameEndedEvent(totalWin, this.StateMachine.MakeRequest.CurrentResponse.WinType));
            }
        }

        #endregion
    }
}
