/*
 * Builds timed action chains for the wild reel feature. BuildWildAnimation disables the bottom
 * panel, shows the popup, fades in the shadow, then plays dog-head groups and a running dog on
 * each given reel. BuildStopWildAnimation resets those dogs and the shadow, hides the popup,
 * re-enables the panel and removes the popup. The two share _popupScene, _displayedItems and
 * _disposable, so the stop chain is meant to follow a start chain. All positions are reel-grid
 * offsets from the icons_holder object's world position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Slots.Games.Common;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
    public class DogShowWildReelComponent : SlotComponentBase
    {
        private readonly MachinesEventAggregator _eventAggregator;
        private readonly MachinesUIFactory _uiFactory;
        private readonly CustomPopupRootComponent _customPopupRootComponent;

        /// <summary>
        /// Anchor object found in Init; icon positions are offsets from its world position.
        /// </summary>
        private SceneObject _popupHolder;
        private DogShowWildReelPopup _popupScene;
        /// <summary>
        /// Filled by BuildRunningDogAnimation and read by BuildStopWildAnimation to reset those
        /// same dogs.
        /// </summary>
        private readonly List<SceneObject> _displayedItems;
        private readonly Random _rd;
       
        private EmptyShowingBehaviour _emptyShowingBehaviour;
        /// <summary>
        /// Returned by Show; disposing it in the stop chain hides the popup.
        /// </summary>
        private IDisposable _disposable;
        
        public DogShowWildReelComponent(MachinesEventAggregator eventAggregator, MachinesUIFactory uiFactory,
            CustomPopupRootComponent customPopupRootComponent)
        {
            _rd = new Random();

            _displayedItems = new List<SceneObject>();
            _customPopupRootComponent = customPopupRootComponent;
            _eventAggregator = eventAggregator;
            _uiFactory = uiFactory;
        }

        protected override void OnInitialize()
        {
            Init();

            base.OnInitialize();
        }

        private void CreatePopup()
        {
            // Creates the popup only if none exists; it is reused until RemovePopup clears it.
            if (_popupScene == null)
            {
                _emptyShowingBehaviour = new EmptyShowingBehaviour();
                _popupScene = _uiFactory.CreateAndInitialize<DogShowWildReelPopup>(ResourceManager);
            }
        }

        private void RemovePopup()
        {
            if (_popupScene != null)
            {
				// Removal is queued for unloading rather than done immediately.
				Scenes.PopupsScene.RemoveChild(_popupScene, ComponentRemoveMode.AddToUnloadTitlesQueue);
            }
          
            _popupScene.DisposeIfNotNull();
            _popupScene = null;
        }

        private void Init()
        {
			_popupHolder = GameEnvironment.RootScene.FindById<SceneObject>("icons_holder");
            SetViewContext(GameViewContext);
        }

        public AbstractIntervalAction BuildWildAnimation(List<int> reels)
        {
            // Cleared so the stop chain resets only the dogs from this run.
            _displayedItems.Clear();
            CreatePopup();

            return new SequenceAction(
            
                new FuncAction(() => _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing)),
                new FuncAction(() =>
                {
                    _disposable = _emptyShowingBehaviour.Show(_customPopupRootComponent.PopupsScene, _popupScene);
                    _popupScene.Shadow.PostStateMachineEvent("fadeIn");
                }),
                new EmptyAction().WithDuration(_popupScene.Shadow.FindStateDuration("fadeIn")),
                BuildDogHeadsAnimation(),
                BuildRunningDogAnimation(reels));
        }
        
        /// <summary>
        /// With no popup there is nothing to undo, so an empty action is returned.
        /// </summary>
        public AbstractIntervalAction BuildStopWildAnimation()
        {
            if(_popupScene == null)
            {
                return new EmptyAction();
            }
            
            var animationIcons = new List<AbstractIntervalAction>(_displayedItems.Count);
            foreach (var displayedRandomWildIcon in _displayedItems)
            {
                // Each reset is its own action, and all of them run in parallel.
                animationIcons.Add(new SequenceAction(new FuncAction(() =>
                {
                    displayedRandomWildIcon.PostStateMachineEvent("default");
                })));
            }

            return new SequenceAction(
                new ParallelAction(animationIcons), 
                new FuncAction(() => _popupScene.Shadow.PostStateMachineEvent("default")),
                new FuncAction(() =>
                {
                    // Hides the popup shown in the start chain; clearing the field makes a repeat
                    // disposal do nothing.
                    _disposable.DisposeIfNotNull();
                    _disposable = null;
                }),
                new FuncAction(() =>
                {
                    _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
                    // The panel is re-enabled before the popup is removed and disposed, so the
                    // next start builds a fresh popup.
                    RemovePopup();
                }));
        }

        private AbstractIntervalAction BuildDogHeadsAnimation()
        {
            // Random.Next excludes its upper bound, so there are always 2 groups, and each group
            // has 1 to 4 heads.
            var groupCount = _rd.Next(2, 3);
            var headsCount = _rd.Next(1, 5);

            var groups = new List<AbstractIntervalAction>();

            for (int i = 0; i < groupCount; i++)
            {
                var actions = new List<AbstractIntervalAction>();

                // Each group gets a fresh list of reel indices, so within a group no reel repeats.
                // The popup must have at least headsCount heads, up to 4.
                var reels = new List<int>(Enumerable.Range(0, _popupScene.DogHeads.Length));
                for (int j = 0; j < headsCount; j++)
                {
                    // The chosen reel is removed so it cannot be drawn again in this group.
                    var reel = reels[_rd.Next(reels.Count)];
                    reels.Remove(reel);
                    
                    var position = GetIconPosition(reel, 0);
                    actions.Add(new SequenceAction(
                        new FuncAction(() =>
                        {
                            // The position was computed when the chain was built and is applied
                            // when the action runs.
                            _popupScene.DogHeads[reel].Model.Position = _popupHolder.Model.WorldPosition + position;
                            _popupScene.DogHeads[reel].PostStateMachineEvent("anim0");
                        }),
                        new EmptyAction().WithDuration(_popupScene.DogHeads[reel].FindStateDuration("anim0")),
                        new FuncAction(() => _popupScene.DogHeads[reel].PostStateMachineEvent("default")))
                    );
                }

                // The dog sound is restarted (off then on) once per group, alongside the heads.
                actions.Add(new FuncAction(() =>
                {
                    _popupScene.SoundDog.PostStateMachineEvent("off");
                    _popupScene.SoundDog.PostStateMachineEvent("on");
                }));
                
                // Heads within a group play in parallel; the groups play one after another.
                groups.Add(new ParallelAction(actions));
            }
            return new SequenceAction(groups);
        }

        private Vector2D GetIconPosition(int reel, int line)
        {
            return new Vector2D
            {
                X = reel * GameEnvironment.ReelConfig.SymbolSize.X + GameEnvironment.ReelConfig.Offset.X,
                Y = line * GameEnvironment.ReelConfig.SymbolSize.Y
            };
        }

        private AbstractIntervalAction BuildRunningDogAnimation(List<int> reels)
        {
            var animationIcons = new List<AbstractIntervalAction>(reels.Count);
            
            for (int i = 0; i < reels.Count; i++)
            {
                var position = GetIconPosition(reels[i], 0);
                // DogItems is indexed by reel number, so each reel value must be a valid index
                // into it.
                var dogItem = _popupScene.DogItems[reels[i]];
                _displayedItems.Add(dogItem);
                
                animationIcons.Add(new SequenceAction(
                    new FuncAction(() =>
                    {
                        dogItem.Model.Position = _popupHolder.Model.WorldPosition + position;
                    }),
                    
                    new FuncAction(() => dogItem.PostStateMachineEvent("play")),
                    new EmptyAction().WithDuration(dogItem.FindStateDuration("play")),
                        
                    new FuncAction(() => dogItem.PostStateMachineEvent("static")),
            
                    new FuncAction(() => _popupScene.Shadow.PostStateMachineEvent("fadeOut")),
                    new EmptyAction().WithDuration(_popupScene.Shadow.FindStateDuration("fadeOut"))
                ));
            }

            // The wild sound is restarted once, in parallel with the dogs.
            animationIcons.Add(new FuncAction(() =>
            {
                _popupScene.SoundWild.PostStateMachineEvent("off");
                _popupScene.SoundWild.PostStateMachineEvent("on");
            }));
            
            return new ParallelAction(animationIcons);
        }
    }
}
