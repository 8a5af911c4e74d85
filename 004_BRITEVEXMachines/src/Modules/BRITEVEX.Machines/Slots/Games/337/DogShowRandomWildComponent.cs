/*
 * Builds timed action sequences that show a popup with a jumping dog, then place random wild icons
 * over reel cells in groups of three and, outside free spins, stick them to the reels.
 * BuildWildAnimation creates the popup if needed and disables the bottom panel. It shows the popup
 * and keeps the returned handle in _disposable. BuildStopWildAnimation later disposes that handle,
 * re-enables the panel and removes the popup. _displayedItems is filled while the wild animation
 * is built and is replayed by the stop animation in free spins, so the build must come before the
 * stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using BRITEVEX.Machines.Slots.Observables;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.API.Model.GameNRE;
using NreWildIconInfo = BRITEVEX.GameNRE.Model.NreWildIconInfo;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
    public class DogShowRandomWildComponent : BRITEVEX.Machines.Slots.Components.SlotComponentBase
    {
        private StickyIconsAnimator _stickyIconsAnimator;

        private readonly MachinesEventAggregator _eventAggregator;
        private readonly MachinesUIFactory _uiFactory;
        private readonly CustomPopupRootComponent _customPopupRootComponent;

        private Evtero.Scene.SceneObject _popupHolder;

        /// <summary>
        /// Icons placed by the latest BuildWildAnimation call. It is cleared at the start of each
        /// build and read by BuildStopWildAnimation during free spins.
        /// </summary>
        private readonly List<Evtero.Scene.SceneObject> _displayedItems;

        private DogShowRandomWildPopup _popupScene;
        private EmptyShowingBehaviour _emptyShowingBehaviour;
        /// <summary>
        /// Handle from showing the popup. Outside free spins it is disposed at the end of the wild
        /// animation; otherwise the stop animation disposes it.
        /// </summary>
        private IDisposable _disposable;

        /// <summary>
        /// Toggles between 0 and 1, so the dog jump state alternates between "anim0" and "anim1".
        /// </summary>
        private int _dogJumpNumb;

        public DogShowRandomWildComponent(MachinesEventAggregator eventAggregator, MachinesUIFactory uiFactory, CustomPopupRootComponent customPopupRootComponent)
        {
            _customPopupRootComponent = customPopupRootComponent;
            _eventAggregator = eventAggregator;
            _uiFactory = uiFactory;
            _displayedItems = new List<Evtero.Scene.SceneObject>();
        }

        protected override void OnInitialize()
        {
            Init();

            base.OnInitialize();
        }

        private void Init()
        {
            _stickyIconsAnimator = new StickyIconsAnimator(GameEnvironment.ReelEngine, null);

            // Wild icon positions are offsets from this holder's world position.
            _popupHolder =
                ((global::Evtero.ComplexGameComponent)this.GameEnvironment.RootScene).FindById<Evtero.Scene.SceneObject>(
                    (Evtero.FastString)"icons_holder");

            SetViewContext(GameViewContext);
        }

        private void CreatePopup()
        {
            // The popup is built once and reused until RemovePopup clears the field. The showing
            // behaviour is created together with it.
            if (_popupScene == null)
            {
                _emptyShowingBehaviour = new EmptyShowingBehaviour();
                _popupScene = this._uiFactory.CreateAndInitialize<DogShowRandomWildPopup>(this.ResourceManager);
            }
        }

        private void RemovePopup()
        {
            if (_popupScene != null)
            {
                Scenes.PopupsScene.RemoveChild(_popupScene, ComponentRemoveMode.FLAGS);
            }
            _popupScene.DisposeIfNotNull();
            // Clearing the field makes the next CreatePopup build a fresh popup, and makes
            // BuildStopWildAnimation return an empty action until then.
            _popupScene = null;
        }
        
        public NreWildIconInfo GetWildIconInfo()
        {
            var spinResponse = GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse;
            // Returns null when no spin response is available yet.
            return spinResponse == null ? null : spinResponse.WildIconInfo;
        }

        /// <summary>
        /// Cuts the array into consecutive chunks of the given size, and the last chunk may be
        /// shorter. The float division makes the loop count a partial chunk. For example, 7 ids
        /// with size 3 give 7/3 ≈ 2.33, so i runs 0, 1, 2 and the chunks are ids 0–2, 3–5 and 6. An
        /// empty array gives an empty list.
        /// </summary>
        public List<int[]> SplitWildIds(int[] array, int size)
        {
            var list = new List<int[]>();
            for (int i = 0; i < (float)array.Length / size; i++)
            {
                list.Add((array.Skip(i * size)).Take(size).ToArray());
            }
            return list;
        }

        public AbstractIntervalAction BuildWildAnimation(int[] wildIds)
        {
            CreatePopup();

            // Each group of up to three wilds follows its own dog jump.
            var wildIdsGroups = SplitWildIds(wildIds, 3);

            _displayedItems.Clear();

            var doggiesGroupActions = new List<AbstractIntervalAction>(wildIdsGroups.Count);
            for (int i = 0; i < wildIdsGroups.Count; i++)
            {
                var wildIdsGroup = wildIdsGroups[i];
                // The state is chosen while the actions are built, so groups alternate anim0,
                // anim1, anim0 in order.
                string dogJumpState = GetDogJumpState();

                // Dog jump: post the jump state, wait for its duration while the bark restarts,
                // then return the animation to "default".
                doggiesGroupActions.Add(new SequenceAction(new AbstractIntervalAction[]
                {
                    new ParallelAction(new AbstractIntervalAction[]
                    {
                        new FuncAction(() => _popupScene.StartAnim.PostStateMachineEvent((FastString)dogJumpState)),
                        new EmptyAction().WithDuration(_popupScene.StartAnim.FindStateDuration((FastString)dogJumpState)),
                        new FuncAction(() =>
                        {
                            // Posting "off" before "on" restarts the bark even if the previous one
                            // is still in its "on" state.
                            _popupScene.SoundBark.PostStateMachineEvent((FastString)"off");
                            _popupScene.SoundBark.PostStateMachineEvent((FastString)"on");
                        })
                    }),
                    new FuncAction(() => _popupScene.StartAnim.PostStateMachineEvent((FastString)"default"))
                }));

                var iconsAnimationsGroupActions = new List<AbstractIntervalAction>();

                // Only the last group fades the shadow out, in parallel with that group's icon
                // animation.
                if (i == wildIdsGroups.Count - 1)
                {
                    iconsAnimationsGroupActions.Add(new SequenceAction(new AbstractIntervalAction[]
                    {
                        new FuncAction(() => _popupScene.Shadow.PostStateMachineEvent((FastString)"fadeOut")),
                        new EmptyAction().WithDuration(_popupScene.Shadow.FindStateDuration((FastString)"fadeOut"))
                    }));
                }

                iconsAnimationsGroupActions.Add(BuildRandomWildIconsAnimation(wildIdsGroup, GameEnvironment.ReelConfig));

                doggiesGroupActions.Add(new ParallelAction(iconsAnimationsGroupActions));
            }

            // Reset so the next build starts again with anim0. The built lambdas have already
            // captured their state strings, so the reset does not change them.
            _dogJumpNumb = 0;

            // Order is: disable the panel, show the popup and fade the shadow in, wait, play all
            // groups, then reset the shadow. Outside free spins the sticky icons are then applied
            // and the popup display is released right away. In free spins the popup stays shown
            // until the stop animation.
            return new SequenceAction(new AbstractIntervalAction[]
            {
                new FuncAction(() => _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing)),
                new FuncAction(() =>
                {
                    _disposable = _emptyShowingBehaviour.Show(_customPopupRootComponent.PopupsScene, _popupScene);
                    _popupScene.Shadow.PostStateMachineEvent((FastString)"fadeIn");
                }),
                new EmptyAction().WithDuration(_popupScene.Shadow.FindStateDuration((FastString)"fadeIn")),

                new SequenceAction(doggiesGroupActions),

                new FuncAction(() => _popupScene.Shadow.PostStateMachineEvent((FastString)"default")),
                new FuncAction(() =>
                {
                    if (!GameEnvironment.SlotState.IsFreespins)
                    {
                        _stickyIconsAnimator.ApplyStickyIcons(null);
                        _disposable.DisposeIfNotNull();
                        _disposable = null;
                    }
                })
            });
        }

        private string GetDogJumpState()
        {
            // Returns the current state and then flips the counter, so two calls give "anim0" and
            // then "anim1".
            string state = string.Format("anim{0}", _dogJumpNumb);
            this._dogJumpNumb = _dogJumpNumb == 0 ? 1 : 0;
            return state;
        }

        private AbstractIntervalAction BuildRandomWildIconsAnimation(int[] wildIds, ReelsEngine.IReelsConfig reelConfig)
        {
            // Only as many wilds are animated as the popup has icons, and any extra ids in the
            // group are skipped.
            int count = Math.Min(wildIds.Length, _popupScene.RandomWildIcons.Length);
            var playActions = new List<AbstractIntervalAction>(count);
            var statikActions = new List<AbstractIntervalAction>(count);
            var idleActions = new List<AbstractIntervalAction>(count);

            for (int i = 0; i < count; i++)
            {
                int wildId = wildIds[i];
                int reel = wildId % reelConfig.ReelCount;
                int line = wildId / reelConfig.ReelCount;

                // X adds the reel config offset and Y does not. The holder's world position is
                // added only when the play action runs.
                var position = new Vector2D() { X = reel * reelConfig.SymbolSize.X + reelConfig.Offset.X, Y = line * reelConfig.SymbolSize.Y };

                // The icon is picked by the wild id itself, not by the loop index, so each cell
                // uses its own popup icon.
                var item = _popupScene.RandomWildIcons[wildId];
                _displayedItems.Add(item);

                var playAction = new SequenceAction(new[]
                {
                    new FuncAction(() =>
                    {
                        // The position is computed at play time, so it uses the holder's world
                        // position at that moment.
                        item.Model.Position = _popupHolder.Model.WorldPosition + position;
                        item.PostStateMachineEvent((FastString)"play0");
                    })
                });
                playActions.Add(playAction);

                var statikAction = new SequenceAction(new[]
                {
                    new FuncAction(() =>
                    {
                        // Outside free spins a sticky animation is also registered on the same
                        // reel and line, so the wild remains after the popup is released.
                        item.PostStateMachineEvent((FastString)"statik");
                        if (!GameEnvironment.SlotState.IsFreespins)
                            _stickyIconsAnimator.StickOnAnimation(reel, line, 22, null);
                    })
                });
                statikActions.Add(statikAction);

                var idleAction = new SequenceAction(new[]
                {
                    new FuncAction(() =>
                    {
                        // During free spins the icons are left in "statik" so the stop animation
                        // can play them out.
                        if(!GameEnvironment.SlotState.IsFreespins)
                            item.PostStateMachineEvent((FastString)"default");
                    })
                });
                idleActions.Add(idleAction);


            }
            // The wild sound is added as one more parallel action, so it starts together with the
            // icons.
            playActions.Add(new FuncAction(() =>
            {
                _popupScene.SoundWild.PostStateMachineEvent((FastString)"off");
                _popupScene.SoundWild.PostStateMachineEvent((FastString)"on");
            }));


            // Icons play in, the diamonds "show" state plays for its full duration, then the icons
            // switch to statik, the diamonds reset and the icons go idle.
            return new SequenceAction(new AbstractIntervalAction[]
			{
				new ParallelAction(playActions),

                new SequenceAction(new AbstractIntervalAction[]
				{
				    new FuncAction(() => _popupScene.RtDiamondsIn.PostStateMachineEvent((FastString)"show")),
				    new EmptyAction().WithDuration(_popupScene.RtDiamondsIn.FindStateDuration((FastString)"show"))
				}),
				new ParallelAction(statikActions),

				new FuncAction(() => _popupScene.RtDiamondsIn.PostStateMachineEvent((FastString)"default")),

				new ParallelAction(idleActions)
			});
        }

        public AbstractIntervalAction BuildStopWildAnimation()
        {
            // With no popup, because none was built or it was already removed, there is nothing to
            // stop.
            if (_popupScene == null)
            {
                return new EmptyAction();
            }

            AbstractIntervalAction animation;

            // Outside free spins the wilds were stuck to the reels, so stopping removes those
            // sticky animations. In free spins the still-shown popup icons play "play1", the
            // outgoing diamonds run, and the icons reset.
            if (!GameEnvironment.SlotState.IsFreespins)
            {
                animation = new FuncAction(() => _stickyIconsAnimator.RemoveAnimations(null));
            }
            else
            {
                var playActions = new List<AbstractIntervalAction>(_displayedItems.Count);
                var idleActions = new List<AbstractIntervalAction>(_displayedItems.Count);

                // Each lambda captures its own loop variable, so every action targets its own
                // icon.
                foreach (var displayedRandomWildIcon in _displayedItems)
                {
                    playActions.Add(new SequenceAction(new[]
                    {
                        new FuncAction(() => displayedRandomWildIcon.PostStateMachineEvent((FastString)"play1"))
                    }));

                    idleActions.Add(new SequenceAction(new[]
                    {
                        new FuncAction(() => displayedRandomWildIcon.PostStateMachineEvent((FastString)"default"))
                    }));
                }

                animation = new SequenceAction(new AbstractIntervalAction[]
                {
                    new ParallelAction(playActions),
                    new FuncAction(() => _popupScene.RtDiamondsOut.PostStateMachineEvent((FastString)"show")),
                    new EmptyAction()
                        .WithDuration(_popupScene.RtDiamondsOut.FindStateDuration((FastString) "show")),
                    new FuncAction(() => _popupScene.RtDiamondsOut.PostStateMachineEvent((FastString)"default")),
                    new ParallelAction(idleActions),
                });
            }

            // The cleanup runs after either branch. It releases the popup display, re-enables the
            // bottom panel and removes the popup.
            return new SequenceAction(new AbstractIntervalAction[]
            {
                animation,
                new FuncAction(() =>
                {
                    _disposable.DisposeIfNotNull();
                    _disposable = null;
                    _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
                    RemovePopup();
                })
            });
        }

        /// <summary>
        /// Outside free spins this applies sticky icons, just as the end of BuildWildAnimation
        /// does.
        /// </summary>
        public void ApplyStickers()
        {
            if (!GameEnvironment.SlotState.IsFreespins)
            {
                _stickyIconsAnimator.ApplyStickyIcons(null);
            }
        }
    }
}
