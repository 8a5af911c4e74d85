/*
 * Extends the shared progress panel for one game. BrewfestPanelConstants supplies the fixed scene
 * ids and state-machine event names, and the component passes it icon index 18 and icon size 1.
 * The along-treasure animation turns each matching stopped reel icon into a fly object. That
 * object travels to the slider, then triggers the active panel's explosion particles and one
 * randomly picked voice sound. The castle win also posts "win" to the slider. Happy-hour free
 * spins bypass the base free-spin start and viewport offset handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2;
using SYDENOR.Common.Screen;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.Slots.Games.Game97;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    /// <summary>
    /// Every override returns a fixed name or flag. iconIndex and iconSize are only forwarded to
    /// the base constructor.
    /// </summary>
    internal class BrewfestPanelConstants : ProgressPanelConstants
    {
        public BrewfestPanelConstants(int iconIndex, int iconSize) : base(iconIndex, iconSize)
        {
        }

        public override int RequiredStateId { get { return 1; } }

        // Slider
        public override string Slider { get { return "slider"; } }
        public override string FinishObject { get { return "finish"; } }
        public override string FinishStaticAnimation { get { return "default"; } }
        public override string FinishMoveAnimation { get { return "win"; } }
        public override string FinishWinAnimation { get { return "final_win"; } }

        public override string PointFly { get { return "boot_fly"; } }
        public override string PointFlyAnimation { get { return "show"; } }
        public override string PointInvisibleAnimation { get { return "default"; } }
        public override string PointFlyDuration { get { return "show"; } }
        public override bool PointFlyAlong { get { return true; } }

        public override string PointsText { get { return "points_txt"; } }

        public override string SliderStaticAnimation { get { return "static"; } }
        public override string SliderMoveAnimation { get { return "step"; } }

        public override string SliderWinAnimation { get { return "jump"; } }

        public override string PanelNormalDisabled { get { return "grayscale_normal"; } }

    }

    internal class BrewfestProgressPanelComponent : ProgressPanelComponent
    {
        private List<SceneObject> _particles;
        private List<BaseSoundSceneObject> _manEmotions;
        private readonly Random _random = new Random();

        /// <summary>
        /// Index of the last picked voice sound. It starts at 0, so the first pick stops sound 0
        /// before choosing.
        /// </summary>
        private int _lastManEmotionIndex;
        /// <summary>
        /// Stops the previously picked voice, then picks uniformly with Random.Next(Count), so the
        /// same voice can come up twice in a row. For example, with 3 voices the pick is 0, 1 or 2.
        /// Both the Stop call and the return index into the list, so at least one voice sound must
        /// exist.
        /// </summary>
        private BaseSoundSceneObject RandomManEmotion
        {
            get
            {
                _manEmotions[_lastManEmotionIndex].Stop();
                _lastManEmotionIndex = _random.Next(_manEmotions.Count);
                return _manEmotions[_lastManEmotionIndex];
            }
        }

        public BrewfestProgressPanelComponent(MachinesEventAggregator eventAggregator, ProgressPaneldBalanceComponent balanceComponent, ScreenController screenController) : base(eventAggregator, balanceComponent, new BrewfestPanelConstants(18, 1), screenController)
        {
        }

        /// <summary>
        /// Holds one explosion object per panel, chosen by the base's active panel index in the
        /// order FindAllById returned them.
        /// </summary>
        private SceneObject Particles { get { return _particles[_activePanel]; } }

        protected override void OnInitialize()
        {
            // Collects every explosion object and every sound under the voice holder before base
            // initialization runs. An empty voice list would break RandomManEmotion.
            _particles = GameEnvironment.RootScene.FindAllById<SceneObject>("bottom_panel_jump_explosion");
            _manEmotions = GameEnvironment.RootScene.FindById<SceneObject>("bottom_panel_mans_voice").FindByType<BaseSoundSceneObject>().ToList();
            base.OnInitialize();
        }

        protected override AbstractIntervalAction BuildCastleWinAnimation()
        {
            // The slider's "win" event is posted at the start and runs alongside the base castle
            // animation.
            return new ParallelAction(
                new FuncAction(() => Slider.PostStateMachineEvent("win")),
                base.BuildCastleWinAnimation());
        }

        protected override AbstractIntervalAction BuildAlongTreasureAnimation(List<List<int>> reels)
        {
            // currentHits counts matching cells toward one icon of IconSize cells.
            // currentTreasureChestIndex hands out fly objects in scan order.
            var currentHits = 0;
            var currentTreasureChestIndex = 0;

            var treasureSound = GameEnvironment.IconModel.GetIconSound(ProgressPanelConstants.IconIndex);
            // Stopping before playing restarts the icon sound from the beginning.
            var sequence = new List<AbstractIntervalAction>
            {
                ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(treasureSound),
                ReelsEngine.BaseGame.ActionPlans.Sounds.Play(treasureSound)
            };

            var parallel = new List<AbstractIntervalAction>();
            for (int i = 0; i < reels.Count; i++)
            {
                for (int j = 0; j < reels[i].Count; j++)
                {
                    if (reels[i][j] != ProgressPanelConstants.IconIndex)
                        continue;

                    // Increments first, so a group completes when currentHits reaches IconSize.
                    // With IconSize 1, every matching cell passes at once.
                    if (ProgressPanelConstants.IconSize > ++currentHits)
                        continue;

                    // j - currentHits + 1 is the first row of the completed group; with IconSize 1
                    // it is row j itself. currentHits is reset only here, not on non-matching
                    // cells or between reels.
                    Entity animationEntity = GameEnvironment.ReelEngine.GetStopedEntity(i, j - currentHits + 1);
                    var drawableIndex = GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
                    currentHits = 0;

                    var position = animationEntity.Get<Vector2D>(GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Position));
                    position += _pointOffset;

                    // Copied into a local declared inside the loop, so each queued lambda keeps
                    // its own index rather than the counter's final value.
                    int trIndex = currentTreasureChestIndex++;

                    // Icons beyond the number of fly objects get no animation, though the counter
                    // still advances.
                    if (trIndex >= _pointsFly.Count)
                        continue;

                    // Per icon, the steps are: start the reel animation and reset the fly object's
                    // particles, then wait and hide it. Next, place it at the icon position plus
                    // both offsets, post the fly event twice and set the drawable component.
                    // Finally, move it linearly to the slider over its own duration, show the
                    // panel explosion, wait 850 and play a voice.
                    parallel.Add(new SequenceAction(
                        new FuncAction(() => GameEnvironment.ReelEngine.StartAnimation(animationEntity, string.Empty)),
                        new FuncAction(() => ResetParticles(_pointsFly[trIndex])),
                        new EmptyAction { Duration = _treasureIconDuration },
                        new FuncAction(() => _pointsFly[trIndex].PostStateMachineEvent(_panelConstants.PointInvisibleAnimation)),
                        new FuncAction(() => _pointsFly[trIndex].Model.Position = position + _iconsHolderOffset),
                        new FuncAction(() => _pointsFly[trIndex].PostStateMachineEvent(_panelConstants.PointFlyAnimation)),
                        new FuncAction(() => _pointsFly[trIndex].PostStateMachineEvent(_panelConstants.PointFlyAnimation)),
                        new FuncAction(() => animationEntity.Set(drawableIndex,24)),
                        new MoveToObject(_pointsFly[trIndex], Slider).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(_pointFlyDuration[trIndex]),
                        new FuncAction(() => Particles.PostStateMachineEvent("show")),
                        new EmptyAction { Duration = 850f },
                        new FuncAction(() => RandomManEmotion.Play())
                        ));
                }
            }

            // All icon sequences run at the same time, after the sound restart.
            sequence.Add(new ParallelAction(parallel));
            return new SequenceAction(sequence);
        }

        public void ResetParticles(SceneObject obj)
        {
            // Only the first particle object under obj is reset; with none, nothing happens.
            var particle = obj.FindByType<ParticleSceneObject>().FirstOrDefault();
            if (particle != null) particle.Reset();
        }

        protected override void OnStartFreeSpins(Networking.Model.SpinResponseEx obj)
        {
            // Happy-hour free spins skip the base start handling entirely.
            if (obj.IsHappyHourFreeSpins())
                return;

            base.OnStartFreeSpins(obj);
        }

        protected override void ViewPortOffsetChanged(float offset)
        {
            // Checks the current spin response, so during happy-hour free spins the base offset
            // handling is skipped too.
            if (StateMachine.MakeRequest.CurrentResponse.IsHappyHourFreeSpins())
                return;

            base.ViewPortOffsetChanged(offset);
        }
    }
}
