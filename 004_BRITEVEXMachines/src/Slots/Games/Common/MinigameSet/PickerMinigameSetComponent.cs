/*
 * Runs picker minigames, each registered as a set under a unique id. Sets added before
 * initialization are validated and given a shared context. A "MinigameStartedEvent" whose data
 * holds a set id runs that set as a chain. The chain loads and shows its resource, plays the start
 * animation, waits for one button release and plays the click animation. It then sends the choice
 * to the server and plays the response animation. Finally it unloads, modifies the spin response
 * and finishes the minigame feature. The field _showingBehaviorDisposable links showing and
 * unloading. Each await is followed by a check of DisposeToken, so disposal stops the chain
 * midway.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Controllers.Infra.Events;
using Linq.Extras;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.Utils;
using BRITEVEX.AnimationPlayer;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.SlotEventDispatcher.EventData;
using XLog;
using Logger = XLog.Logger;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet
{
    public class PickerMinigameSetComponent : SlotComponentBase
    {
        protected readonly ICompositeTotalBet CompositeTotalBet;

        /// <summary>
        /// Every animation in the chain plays on this one channel and is awaited there.
        /// </summary>
        private const string ChannelId = "PickerMiniGameSetComponent";
        private static readonly Logger Logger = LogManager.Default.GetLogger("PickerMiniGameComponent");

        private readonly ScatterMinigameRequestorComponent _scatterMinigameRequestor;
        private readonly IManageableFeature _manageableMiniGame;
        private readonly ICustomCheatGroup _customCheat;
        /// <summary>
        /// Ids are unique within this list, as AddMinigameSet enforces.
        /// </summary>
        private readonly List<IPickerMinigameSet> _pickerMinigameSets;
        private readonly IChannelControllable _animationPlayer;
        private readonly IPromotionEnabledProvider _promotionEnabledProvider;

        /// <summary>
        /// Set by ShowMinigameResource and disposed and cleared by UnloadResources, so unloading
        /// requires a prior show.
        /// </summary>
        private IDisposable _showingBehaviorDisposable;
        private IDisposable _subscription;
        /// <summary>
        /// Built once in OnInitialize and shared by every registered set.
        /// </summary>
        private IPickerMinigameInitializeContext _context;

        private bool _shouldReanalyzeFeatures;
        private Func<int, SpinResponseEx, Func<SpinMiniGameWinResponse, double>> _deltaCalculatorWinSource;

        private int _minigameId;
        private string _itemsPath;

        public PickerMinigameSetComponent(ScatterMinigameRequestorComponent scatterMinigameRequestor, IManageableFeatureProvider manageableFeatureProvider,
            AnimationPlayerComponent animationPlayerComponent, ICompositeTotalBet compositeTotalBet, PromotionsRepositoryComponent promotionEnabledProvider)
        {
            _scatterMinigameRequestor = scatterMinigameRequestor;
            CompositeTotalBet = compositeTotalBet;
            _promotionEnabledProvider = promotionEnabledProvider;
            _animationPlayer = animationPlayerComponent.AnimationPlayer;
            // Marks minigame start and finish. It also reports whether another feature follows and
            // which one is running at dispose time.
            _manageableMiniGame = manageableFeatureProvider.GetFeatureById(FeatureKey.MinigameManagerId);

            _customCheat = CustomCheatGroupFactory.CreateCheatGroup();
            _pickerMinigameSets = new List<IPickerMinigameSet>();
        }

        public void AddMinigameSet(IPickerMinigameSet minigameSet)
        {
            // A second set with the same id throws and is not added.
            if (Exists(minigameSet.MinigameId))
            {
                throw new InvalidOperationException(string.Format("Minigame set with id '{0}' already exists.", minigameSet.MinigameId));
            }

            _pickerMinigameSets.Add(minigameSet);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _context = CreateInitializeContext();
            // Each set is validated before initialization, so a set missing a required part throws
            // before any of its Initialize runs.
            _pickerMinigameSets.ForEach(pickerMinigameSet =>
                                        {
                                            ValidatePickerMinigameSet(pickerMinigameSet);
                                            pickerMinigameSet.Initialize(_context);
                                        });
        }

        protected override bool HandleEvent(IEvent e)
        {
            var slotEvent = e as SlotStateBaseEvent;
            if (slotEvent != null && slotEvent.Id.Equals("MinigameStartedEvent"))
            {
                // The event data must be an IntEventData holding the set id; any other data type
                // makes this line throw.
                int minigameId = (slotEvent.Data as IntEventData).Value;
                Logger.Log(LogLevel.Info, LogCategory.Machine,
                           string.Format("Minigame set with id '{0}' is started.", minigameId));
                // An unknown id throws from GetMinigameSet. ProcessMinigame is not awaited, so
                // HandleEvent continues once the chain reaches its first await.
                ProcessMinigame(GetMinigameSet(minigameId), slotEvent.CurrentResponse);
                // The start event is consumed here and reaches neither the cheat group nor the
                // base handler.
                return false;
            }

            // All other events pass through the cheat group, which supplies the cheat for the next
            // minigame request.
            _customCheat.HandleEvent(e);

            return base.HandleEvent(e);
        }

        protected override void OnDispose()
        {
            // Cleans up only when a minigame is still running. The Resource check skips a resource
            // the chain has already unloaded.
            if (_manageableMiniGame.IsFeatureRunning)
            {
                var minigame = GetMinigameSet(_manageableMiniGame.CurrentlyRunningFeature.Id);
                if (minigame != null && minigame.ViewHolder.Resource != null)
                {
                    UnloadResources(minigame);
                }
            }

            base.OnDispose();
        }

        protected virtual IPickerMinigameInitializeContext CreateInitializeContext()
        {
            return new PickerMinigameInitializeContext(CompositeTotalBet, StartGameResponse.ConfigTriggers, GameEnvironment.SlotEventDispatcher, _promotionEnabledProvider);
        }

        private static GenericShowingBehavior<AbstractNode> CreateShowingBehavior()
        {
            // Fade-in behavior whose fade coefficient is set to 0.8.
            return ShowingBehaviorHelper.ConfigureFade(ShowingBehaviors<AbstractNode>.FadeShowingBehavior(),
                s => { s.FadeCoefficient = 0.8f; });
        }

        private async void ProcessMinigame(IPickerMinigameSet pickerMinigameSet, SpinResponseEx currentResponse)
        {
            // The feature is started before any resource exists, so the manager treats the
            // minigame as running from here on.
            _manageableMiniGame.Start();
            LoadResources(pickerMinigameSet);
            // The view items need the resource just loaded, and this step throws if no buttons are
            // found.
            InitializeViewHolder(pickerMinigameSet);
            var buttons = pickerMinigameSet.ViewHolder.Buttons;

            // Buttons stay untouchable through the start animation; WaitForButtonClick enables
            // them.
            buttons.SetButtonsTouchability(false);

            var startDto = pickerMinigameSet.DataBuilder.CreateStartDto(currentResponse);

            ShowMinigameResource(pickerMinigameSet);

            await
                _animationPlayer.PlayAndWaitForChannelFinished(ChannelId,
                                                               pickerMinigameSet.ActionSource.BuildStartAnimation(pickerMinigameSet.ViewHolder, startDto),
                                                               DisposeToken);

            // Disposal cancels DisposeToken. Returning here skips the remaining steps and leaves
            // unloading to OnDispose.
            if (DisposeToken.IsCancellationRequested)
            {
                return;
            }

            // Returns -1 when cancelled; the check below handles that case.
            int selectedItemIndex = await WaitForButtonClick(pickerMinigameSet.ViewHolder.Buttons);

            if (DisposeToken.IsCancellationRequested)
            {
                return;
            }

            await
                _animationPlayer.PlayAndWaitForChannelFinished(ChannelId,
                                                               pickerMinigameSet.ActionSource.BuildClickAnimation(pickerMinigameSet.ViewHolder, selectedItemIndex),
                                                               DisposeToken);

            if (DisposeToken.IsCancellationRequested)
            {
                return;
            }

            Logger.Log(LogLevel.Debug, LogCategory.Machine, string.Format("Button with Id '{0}' is clicked.", selectedItemIndex));

            // The delta calculator is built from the chosen index and the component's
            // CurrentResponse.
            var response = await SendMinigameClickRequest(selectedItemIndex, pickerMinigameSet.DeltaCalculatorWinSource(selectedItemIndex, CurrentResponse));

            // A null response has already sent the player back to the lobby, so the chain stops
            // without unloading or finishing the feature.
            if (response == null)
            {
                return;
            }

            // The click DTO is built from the spin response passed to this method, not from
            // CurrentResponse.
            var clickModel = pickerMinigameSet.DataBuilder.CreateClickDto(currentResponse, response);

            await
                _animationPlayer.PlayAndWaitForChannelFinished(ChannelId,
                                                               pickerMinigameSet.ActionSource.BuildResponseAnimation(pickerMinigameSet.ViewHolder, clickModel),
                                                               DisposeToken);

            if (DisposeToken.IsCancellationRequested)
            {
                return;
            }

            // The resource is released before the response is modified and the feature is
            // finished.
            UnloadResources(pickerMinigameSet);

            ModifyResponseAfterMiniGame(currentResponse, clickModel.ModifyResponseDto);
            Next(pickerMinigameSet.MinigameId, clickModel.WinAmount, clickModel.WinType);
            // Rebuilding is requested after Next has dispatched the end event, and it uses the
            // scatter state's current response.
            if (pickerMinigameSet.ShouldReanalyzeFeatures)
            {
                GameEnvironment.SlotEventDispatcher.Dispatch(new SlotStateBaseEvent("RebuildAllFeatures", StateMachine.Scatter.CurrentResponse, null));
            }
        }

        private void Next(int minigameId, double winAmount, WinType winType)
        {
            // The feature is finished before the end event is dispatched.
            _manageableMiniGame.Finish();
            Logger.Log(LogLevel.Info, LogCategory.Machine, string.Format("Minigame set with id '{0}' is finished.", minigameId));

            // The end event is dispatched either way. The state machine resumes only when no
            // further feature is queued, so a queued feature can take over.
            if (!_manageableMiniGame.HasNextFeature)
            {
                GameEnvironment.SlotEventDispatcher.Dispatch(new ScatterMinigameEndedEvent(minigameId, winAmount, winType));
                StateMachine.Resume();
            }
            else
            {
                GameEnvironment.SlotEventDispatcher.Dispatch(new ScatterMinigameEndedEvent(minigameId, winAmount, winType));
            }
        }

        private static void InitializeViewHolder(IPickerMinigameSet pickerMinigameSet)
        {
            // Fills Buttons from the loaded resource, so LoadResources must run first.
            pickerMinigameSet.ViewHolder.InitializeViewItems();
            if (pickerMinigameSet.ViewHolder.Buttons == null || pickerMinigameSet.ViewHolder.Buttons.Length == 0)
            {
                throw new InvalidOperationException("Buttons array can't be null or empty. Please fill it in Initialize method of ViewHolder.");
            }
        }

        private Task<int> WaitForButtonClick(ButtonNode[] buttonNodes)
        {
            var taskSource = new TaskCompletionSource<int>();
            // Assigned null first so the handler can pass itself to the unsubscribe call.
            Action<WidgetNode, AbstractTouchEvent> subscribeAction = null;
            subscribeAction = (selectedButton, touchevent) =>
                              {
                                  // Only a release event selects a button; other touch events are
                                  // ignored.
                                  if (touchevent is UpEvent)
                                  {
                                      var index = buttonNodes.IndexOf((ButtonNode) selectedButton);
                                      // Unsubscribing and disabling touch make the first release
                                      // the only one that completes the task.
                                      buttonNodes.UnsubscribeAllButtonOnClick(subscribeAction);
                                      buttonNodes.SetButtonsTouchability(false);
                                      taskSource.SetResult(index);
                                  }
                              };

            // Disposal completes the task with -1 instead of an index.
            IDisposable cancellationTokenRegistration = DisposeToken.Register(() => { taskSource.SetResult(-1); });

            // The caller receives this continuation, which removes the cancellation registration
            // once the task completes.
            Task<int> continuation = taskSource.Task.ContinueWith(task =>
                                                                  {
                                                                      cancellationTokenRegistration.Dispose();
                                                                      return task.Result;
                                                                  });

            // Handlers are attached before touch is enabled, so no release can arrive without a
            // handler.
            buttonNodes.SubscribeAllButtonsOnClick(subscribeAction);
            buttonNodes.SetButtonsTouchability(true);

            return continuation;
        }

        private async Task<SpinMiniGameWinResponse> SendMinigameClickRequest(int selectedItemIndex,
                                                                             Func<SpinMiniGameWinResponse, double> deltaCalculatorWinSource)
        {
            SpinMiniGameWinResponse response = await SendRequest(selectedItemIndex, deltaCalculatorWinSource);

            // A null response triggers a return to the lobby, and null is still returned to the
            // caller.
            if (response == null)
            {
                Logger.Log(LogLevel.Info, LogCategory.Machine, "Response is null. Possibly user plays on other device. Back to Lobby.");
                new BackToLobbyCommand(GameEnvironment.SlotEventDispatcher, ArenaDestination.Reels).Execute();
            }

            return response;
        }

        private void ShowMinigameResource(IPickerMinigameSet pickerMinigameSet)
        {
            var showingBehavior = CreateShowingBehavior();
            // Shows the resource inside the popups scene and keeps the handle for UnloadResources.
            _showingBehaviorDisposable = showingBehavior.Show(GetMinigameHolder(), pickerMinigameSet.ViewHolder.Resource);
        }

        private AbstractNode GetMinigameHolder()
        {
            return (AbstractNode)Scenes.PopupsScene;
        }

        private void LoadResources(IPickerMinigameSet pickerMinigameSet)
        {
            // The new container is stored on the view holder, where InitializeViewItems and the
            // showing step read it.
            pickerMinigameSet.ViewHolder.Resource = SceneFactory.CreateAndInitialize<ContainerNode>(pickerMinigameSet.ViewHolder.ResourcePath);
        }

        private void UnloadResources(IPickerMinigameSet pickerMinigameSet)
        {
            // Disposes the showing handle first, then the resource. Both are cleared so OnDispose
            // sees that nothing is loaded.
            _showingBehaviorDisposable.Dispose();

            pickerMinigameSet.ViewHolder.Resource.Dispose();
            pickerMinigameSet.ViewHolder.Resource = null;
            _showingBehaviorDisposable = null;
        }

        private Task<SpinMiniGameWinResponse> SendRequest(int itemId, Func<SpinMiniGameWinResponse, double> deltaCalculatorWinSource)
        {
            // The active cheat is read and then reset, so it applies to this one request only.
            var spinCheat = _customCheat.GetActiveCheat();
            _customCheat.Reset();
            return _scatterMinigameRequestor.DoRequest(itemId, deltaCalculatorWinSource, spinCheat);
        }

        private void ModifyResponseAfterMiniGame(SpinResponseEx response, ModifyResponseDto modifyResponseDto)
        {
            if (modifyResponseDto == null)
            {
                throw new InvalidOperationException("ModifyResponseDto can't be null. Please create it in IPickerMinigameDataBuilder.CreateClickDto() method.");
            }

            // Feature triggers update the feature manager before the response itself is changed.
            if (modifyResponseDto.ModifyFeatureData != null && modifyResponseDto.ModifyFeatureData.FeatureTriggers != null)
            {
                _manageableMiniGame.UpdateByMessages(modifyResponseDto.ModifyFeatureData.FeatureTriggers);
            }

            ResponseModifier.Modify(response, modifyResponseDto);
        }

        private IPickerMinigameSet GetMinigameSet(int minigameId)
        {
            // An id with no matching set throws instead of returning null.
            var pickerMinigameSet = _pickerMinigameSets.Find(set => set.MinigameId == minigameId);
            if (pickerMinigameSet == null)
            {
                throw new InvalidOperationException(string.Format("There is no minigame set with id '{0}'.", minigameId));
            }

            return pickerMinigameSet;
        }

        private bool Exists(int minigameId)
        {
            // FindIndex returns -1 when nothing matches.
            return _pickerMinigameSets.FindIndex(set => set.MinigameId == minigameId) > -1;
        }

        private void ValidatePickerMinigameSet(IPickerMinigameSet pickerMinigameSet)
        {
            // ViewHolder, DataBuilder, ActionSource and DeltaCalculatorWinSource are all required.
            // The first null one found throws with the set's id.
            if (pickerMinigameSet.ViewHolder == null)
            {
                throw new InvalidOperationException(string.Format("ViewHolder of PickerMinigameSet with id '{0}' is null.",
                                                                  pickerMinigameSet.MinigameId));
            }

            if (pickerMinigameSet.DataBuilder == null)
            {
                throw new InvalidOperationException(string.Format("DataBuilder of PickerMinigameSet with id '{0}' is null.",
                                                                  pickerMinigameSet.MinigameId));
            }

            if (pickerMinigameSet.ActionSource == null)
            {
                throw new InvalidOperationException(string.Format("ActionSource of PickerMinigameSet with id '{0}' is null.",
                                                                  pickerMinigameSet.MinigameId));
            }

            if (pickerMinigameSet.DeltaCalculatorWinSource == null)
            {
                throw new InvalidOperationException(string.Format("DeltaCalculatorWinSource of PickerMinigameSet with id '{0}' is null.",
                                                                  pickerMinigameSet.MinigameId));
            }
        }
    }
}
