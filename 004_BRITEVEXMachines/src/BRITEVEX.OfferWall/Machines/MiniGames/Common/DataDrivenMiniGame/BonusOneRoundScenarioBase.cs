/*
 * Runs one bonus round. Collaborators are supplied through the With methods and
 * AddBonusPopupHolder before preloading. Preload passes the start response's item infos to the
 * data builder, gets a BonusDtoBase from the processor and builds the scenes. OnStart and
 * OnRestore then run the same flow: show the view, an optional start popup, start or restore
 * animations, a pick loop that sends each choice to the processor until the Finish flag appears,
 * the finish animation, an optional finish popup and the before-hide action. BonusGameDto is the
 * shared state: each request replaces it, and its state flags decide which steps run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Selections;
using ReelsEngine.BaseGame;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame.Contracts;
using BRITEVEX.Machines.MiniGames.Common.Popups;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame
{
    public class BonusOneRoundScenarioBase : MiniGameScenarioBase, IBonusPopupShowable
    {
        /// <summary>
        /// Called with the player's share choice after the finish popup closes.
        /// </summary>
        protected readonly Action<bool> SetShareAction;

        protected BonusActionBuilderBase ActionBuilder;
        protected BonusViewBase View;

        protected BonusDataBuilderBase DataBuilder;
        protected BonusStartPopupBuilderBase StartPopupBuilder;
        protected BonusFinishPopupBuilderBase FinishPopupBuilder;

        /// <summary>
        /// Set by WithFinishPopup; a fade amount of zero or less turns fading off when the finish
        /// popup is added.
        /// </summary>
        protected bool HasFinishPopupShare;
        protected float FinishPopupFadeAmount;

        /// <summary>
        /// Latest processor result. It is replaced after every pick and passed to every animation
        /// and popup builder.
        /// </summary>
        protected BonusDtoBase BonusGameDto;

        private readonly IDictionary<string, IBonusPopupHolder> _popupHolders;

        public BonusOneRoundScenarioBase(Func<IEvteroEngine> getEngineFunc, Func<Processor> getProcessorFunc, Func<Task<bool>> isReplayAvailable,
            Action<bool> setShareAction, AdditionalBonusGameParams additionalParams, System.Threading.CancellationTokenSource cancellationTokenSourceFunc)
            : base(getEngineFunc, getProcessorFunc, isReplayAvailable, additionalParams, cancellationTokenSourceFunc)
        {
            SetShareAction = setShareAction;
            _popupHolders = new Dictionary<string, IBonusPopupHolder>();
        }

        public void AddBonusPopupHolder(string popupHolderId, IBonusPopupHolder bonusPopupHolder)
        {
            // Dictionary.Add throws ArgumentException if the same holder id is added twice.
            _popupHolders.Add(popupHolderId, bonusPopupHolder);
        }

        /// <summary>
        /// Because the method is async void, callers cannot await it. They learn that the popup
        /// closed through the wait action's Skip flag, which is set once the holder's show task
        /// completes.
        /// </summary>
        public async void ShowPopup(string popupHolderId, WaitAction waitForPopupClosedAction, object bonusShowablePopupData)
        {
            if(!_popupHolders.ContainsKey(popupHolderId))
                throw new ArgumentException($"There is no PopupHolder with id '{popupHolderId}'");

            // The popup is created from the current BonusGameDto, built as a scene, and added with
            // a 0.5 fade before the holder's show task runs.
            _popupHolders[popupHolderId].CreatePopup(BonusGameDto, bonusShowablePopupData);
            await Engine.BuildSceneAsync<SceneBase>(_popupHolders[popupHolderId].GetPopup);
            Engine.AddAsPopup(_popupHolders[popupHolderId].GetPopup().Scene, true, true, 0.5f);
            await _popupHolders[popupHolderId].GetShowPopupTask(BonusGameDto, bonusShowablePopupData);
            waitForPopupClosedAction.Skip = true;
            Engine.RemovePopup(true);

            // The holder is disposed after its popup is removed, so the same id needs a fresh
            // CreatePopup before it can be shown again.
            _popupHolders[popupHolderId].Dispose();
        }

        public override Task OnStart()
        {
            return DoBonusFlow();
        }

        public override Task OnRestore()
        {
            return DoBonusFlow();
        }

        public override Task OnStartPreload()
        {
            // Both preload paths read item infos from the start response; only the processor call
            // differs between start and restore.
            DataBuilder.SetBonusItemInfos(Processor.StartResponse.bonusItemInfo);
            BonusGameDto = Processor.ProcessStart<BonusDtoBase>(DataBuilder);

            return BuildScenes();
        }

        public override Task OnRestorePreload()
        {
            DataBuilder.SetBonusItemInfos(Processor.StartResponse.bonusItemInfo);
            BonusGameDto = Processor.ProcessRestore<BonusDtoBase>(DataBuilder);

            return BuildScenes();
        }

        /// <summary>
        /// DataBuilder, View and ActionBuilder are used without null checks, so these setters must
        /// run before preloading. The start and finish popup builders are optional.
        /// </summary>
        [UsedImplicitly]
        public void WithDataBuilder(BonusDataBuilderBase dataBuilder)
        {
            DataBuilder = dataBuilder;
        }

        [UsedImplicitly]
        public void WithView(BonusViewBase view)
        {
            View = view;
        }

        [UsedImplicitly]
        public void WithActionSource(BonusActionBuilderBase actionBuilder)
        {
            ActionBuilder = actionBuilder;
        }

        [UsedImplicitly]
        public void WithStartPopup(BonusStartPopupBuilderBase startPopupBuilder)
        {
            StartPopupBuilder = startPopupBuilder;
        }

        [UsedImplicitly]
        public void WithFinishPopup(BonusFinishPopupBuilderBase finishBuilder, bool hasShare = true, float fadeAmount = 0.5f)
        {
            FinishPopupBuilder = finishBuilder;
            HasFinishPopupShare = hasShare;
            FinishPopupFadeAmount = fadeAmount;
        }

        /// <summary>
        /// The start popup is built under the same condition that ProcessStartPopup later checks,
        /// so a popup is only shown if it was built here. View is replaced by the built scene.
        /// </summary>
        protected virtual async Task BuildScenes()
        {
            if (StartPopupBuilder != null && BonusGameDto.BonusGameState.HasFlag(BonusGameState.Start))
            {
                StartPopupBuilder.CreatePopup(CreateBonusStartPopupContext());
                StartPopupBuilder.Popup = await Engine.BuildSceneAsync(() => StartPopupBuilder.Popup);
            }

            View = await Engine.BuildSceneAsync(() => View).ConfigureAwait(false);
        }

        protected virtual async Task DoBonusFlow()
        {
            // Each step is awaited in turn, so the pick loop runs only after the start animations
            // and before the finish animation.
            await ProcessStartView();
            await ProcessStartPopup();
            await ProcessStartViewAnimation();

            await GameLoop();

            await ProcessEndViewAnimation();
            await ProcessEndPopup();
            await ProcessEndView();
        }

        protected virtual async Task ProcessEndPopup()
        {
            // Without a finish builder the bonus ends with no finish popup.
            if (FinishPopupBuilder != null)
            {
                await ShowFinishPopup();
            }
        }

        protected async Task ProcessStartView()
        {
            // The view becomes the current scene before its before-show action plays on it.
            Engine.SetAsCurrentScene(View.Scene, true);
            await BeforeShowView();
        }

        protected async Task ProcessStartPopup()
        {
            if (StartPopupBuilder != null && BonusGameDto.BonusGameState.HasFlag(BonusGameState.Start))
            {
                await ShowStartPopup();
            }
        }

        /// <summary>
        /// Start and Restore are checked separately, so a state carrying both flags plays the start
        /// animation first and then the restore animation.
        /// </summary>
        protected async Task ProcessStartViewAnimation()
        {
            if (BonusGameDto.BonusGameState.HasFlag(BonusGameState.Start))
                await ActionHelpers.StartActionAsync(View.Scene, ActionBuilder.BuildStartAnimation(View, BonusGameDto), CancellationTokenSource.Token);

            if (BonusGameDto.BonusGameState.HasFlag(BonusGameState.Restore))
                await ActionHelpers.StartActionAsync(View.Scene, ActionBuilder.BuildRestoreAnimation(View, BonusGameDto), CancellationTokenSource.Token);
        }

        /// <summary>
        /// Each pass waits for a pick, plays the click animation, sends the request, which replaces
        /// BonusGameDto, and plays the response animation. The loop stops once the new data carries
        /// Finish. If Finish is already set on entry, no pick is awaited.
        /// </summary>
        protected virtual async Task GameLoop()
        {
            Selection selection = new Selection(View.Items);

            while (!BonusGameDto.BonusGameState.HasFlag(BonusGameState.Finish))
            {
                SelectionResult selectedItem = await selection.SelectionResult();

                await ProcessItemClickAnimation(selectedItem.SelectedIndex);

                await SendRequest(selectedItem);

                await ProcessResponseAnimation();
            }

            // Unsubscribing after the loop stops further clicks from reaching the selection.
            selection.Unsubscribe();
        }

        protected async Task ProcessEndViewAnimation()
        {
            if (BonusGameDto.BonusGameState.HasFlag(BonusGameState.Finish))
                await ActionHelpers.StartActionAsync(View.Scene, ActionBuilder.BuildFinishAnimation(View, BonusGameDto), CancellationTokenSource.Token);
        }

        protected async Task ProcessEndView()
        {
            await BeforeHideView();
        }

        protected virtual Task<bool> ProcessItemClickAnimation(int selectedIndex)
        {
            return ActionHelpers.StartActionAsync(View.Scene, ActionBuilder.BuildItemClickAnimation(View, selectedIndex, BonusGameDto), CancellationTokenSource.Token);
        }

        protected virtual async Task ProcessResponseAnimation()
        {
            // The response animation plays only when the new state carries the Click flag.
            if (BonusGameDto.BonusGameState.HasFlag(BonusGameState.Click))
                await ActionHelpers.StartActionAsync(View.Scene, ActionBuilder.BuildResponseAnimation(View, BonusGameDto), CancellationTokenSource.Token);
        }

        protected async Task SendRequest(SelectionResult choice)
        {
            // Replacing BonusGameDto here is what lets GameLoop see the Finish flag and stop.
            BonusGameDto = await Processor.Process<BonusDtoBase>(choice, DataBuilder, false).ConfigureAwait(false);
        }

        protected virtual Task BeforeShowView()
        {
            return ActionHelpers.StartActionAsync(View.Scene, View.DoBeforeShow(BonusGameDto), CancellationTokenSource.Token);
        }

        protected virtual Task BeforeHideView()
        {
            return ActionHelpers.StartActionAsync(View.Scene, View.DoBeforeHide(BonusGameDto), CancellationTokenSource.Token);
        }

        /// <summary>
        /// Adds the prebuilt start popup with a 0.5 fade, plays its show action, waits for the
        /// player, plays its hide action, then removes and disposes it. The popup's result value is
        /// not used.
        /// </summary>
        protected virtual async Task ShowStartPopup()
        {
            Engine.AddAsPopup(StartPopupBuilder.Popup.Scene, true, true, 0.5f);
            await ActionHelpers.StartActionAsync(StartPopupBuilder.Popup.Scene, GetDoBeforeShowAction(), CancellationTokenSource.Token);
            await StartPopupBuilder.Popup.WaitForResult();
            await ActionHelpers.StartActionAsync(StartPopupBuilder.Popup.Scene, GetDoBeforHideAction(), CancellationTokenSource.Token);
            Engine.RemovePopup(true);

            StartPopupBuilder.Popup.Dispose();
        }

        /// <summary>
        /// These overridable hooks let a subclass swap the start popup's show and hide actions.
        /// </summary>
        protected virtual AbstractIntervalAction GetDoBeforeShowAction()
        {
            return StartPopupBuilder.DoBeforeShow(BonusGameDto);
        }

        protected virtual AbstractIntervalAction GetDoBeforHideAction()
        {
            return StartPopupBuilder.DoBeforeHide(BonusGameDto);
        }

        /// <summary>
        /// Runs only when no replay is available. Unlike the start popup, the finish popup is built
        /// here on demand. The player's result becomes IsShare, is written to the sharing settings
        /// when sharing is enabled, and is always passed to SetShareAction in this branch.
        /// </summary>
        protected virtual async Task ShowFinishPopup()
        {
            if (!await IsReplayAvailable())
            {
                FinishPopupBuilder.CreatePopup(CreateBonusFinishPopupContext());
                FinishPopupBuilder.Popup = await Engine.BuildSceneAsync(() => FinishPopupBuilder.Popup);
                Engine.AddAsPopup(FinishPopupBuilder.Popup.Scene, true, FinishPopupFadeAmount > 0, FinishPopupFadeAmount);
                await ActionHelpers.StartActionAsync(FinishPopupBuilder.Popup.Scene, FinishPopupBuilder.DoBeforeShow(BonusGameDto), CancellationTokenSource.Token);
                bool actionResult = await FinishPopupBuilder.Popup.WaitForResult();
                IsShare = actionResult;

                if (HasFinishPopupShare)
                {
                    AdditionalParams.BonusPreloaderContext.MachinePopupSharingSettings.MachinePopupSharingEnabled.Value = IsShare;
                }

                SetShareAction(IsShare);

                await ActionHelpers.StartActionAsync(FinishPopupBuilder.Popup.Scene, FinishPopupBuilder.DoBeforeHide(BonusGameDto), CancellationTokenSource.Token);
                Engine.RemovePopup(true);
                FinishPopupBuilder.Popup.Dispose();
            }
        }

        /// <summary>
        /// Passes the formula, total win and win type together with the names of the text, button
        /// and checkbox elements and the sharing settings. The scene path comes from
        /// BonusFinishPopupScenePath so subclasses can override it.
        /// </summary>
        protected virtual BonusPopupContextBase CreateBonusFinishPopupContext()
        {
            return new BonusFinishPopupContext(GetFormula(), GetTotalWin(), new[] { "txt_totalWin" }, new[] { "txt_formulaText" },
                AdditionalParams.BonusPreloaderContext.MachinePopupSharingSettings, BonusGameDto.WinType, "btn_backToGame", "ckx_share", BonusFinishPopupScenePath(),
                hasShare: HasFinishPopupShare);
        }

        protected virtual string BonusFinishPopupScenePath()
        {
            return "bonus/win/scene.object";
        }

        protected virtual BonusPopupContextBase CreateBonusStartPopupContext()
        {
            // The start popup context holds only a fixed scene path.
            return new BonusPopupContextBase("bonus/intro/scene.object");
        }
    }
}
