/*
 * Builds and drives the respin visuals: sticky icon highlights, hiding stopped icons at restored
 * positions, frames over newly added icons, per-reel anticipators and a respins-left popup. The
 * constructor looks up every scene object once and caches them in dictionaries keyed by reel, or
 * by length and index. An object that is not found is left out, so a later lookup for it gives an
 * empty action or nothing. The Build methods return actions for the caller to run, while the
 * anticipator methods post state events directly.
 */
namespace BRITEVEX.Machines.Slots.Games.Game304 {
    using System.Collections.Generic;
    using System.Linq;
    using BaseGame;
    using static BaseGame.ActionPlans;
    using Common.StickyIcons;
    using Common.Specification;
    using ReelsEngine.BaseGame.StateMachine.States;
    using Evtero;
    using Evtero.Actions;
    using Evtero.Entities;
    using Evtero.Ext;
    using Evtero.Scene;
    using ReelsEngine;
    using FastString = Evtero.FastString;

    class SecretUnicornRespinAnimator {
        private const string DefaultState = "default";
        private const string RTVisibleState = "show";
        const string RespinPopupName = "respins_popup";
        const string IconFrameContainerName = "icons_anticip";
        const string ReelPattern = "reel_{0}";
        const string IconFramePattern = "rt{0}_{1}texture";
        const string IconFrameAnticipatorPattern = "RT{0}_{1}states";
        const string ReelAnticipatorRTName = "states_RT_respins";
        const string ReelAnticipatorContainerName = "respins_anticip";
        const string RespinPopupStatePattern = "left_{0}";
        private SceneObject _respinPopup;
        private Dictionary<int, SceneObject> _reelAnticipators;
        private SceneObject _reelAnticipatorRT;
        /// <summary>
        /// Indexed by frame length minus one; holds how many frame positions exist for that length.
        /// </summary>
        private int[] _maxFrameCount;
        /// <summary>
        /// Keyed by "length_index"; one object per length and index, shared by all reels.
        /// </summary>
        private Dictionary<string, SceneObject> _iconFramesAnticipators;
        private Dictionary<string, SceneObject> _iconFrames;
        private readonly ReelEngine _engine;
        private readonly IIconModel _iconModel;
        private readonly string _animationName;
        private readonly string _stickedName;

        internal SecretUnicornRespinAnimator(ComplexGameComponent rootScene, ReelEngine engine, IIconModel iconModel, string animationName, string stickedName) {
            _engine = engine;
            _iconModel = iconModel;
            _animationName = animationName;
            _stickedName = stickedName;
            var reelCount = engine.ReelConfig.ReelCount;
            var lineCount = engine.ReelConfig.LineCount;

            _respinPopup = rootScene.FindById<SceneObject>((FastString)RespinPopupName);
            // Must run before the frame initializers, which size their loops from _maxFrameCount.
            InitMaxFrameCount(lineCount);
            InitReelAnticipators(rootScene, reelCount);
            InitIconFrames(rootScene, reelCount);
            InitIconFrameAnticipators(rootScene, reelCount);
        }

        private void InitMaxFrameCount(int lineCount) {
            _maxFrameCount = new int[lineCount];
            // For length i the count is (lineCount + 1) / (i + 1) with integer division; with 3
            // lines this is 4/2=2, 4/3=1, 4/4=1, giving [2, 1, 1].
            for (var i = 1; i <= lineCount; i++) {
                _maxFrameCount[i - 1] = (lineCount + 1) / (i + 1);
            }
        }

        private void InitIconFrames(ComplexGameComponent rootScene, int reelCount) {
            _iconFrames = new Dictionary<string, SceneObject>();
            var iconFramesContainer = rootScene.FindById<SceneObject>((FastString)IconFrameContainerName);
            for (var i = 0; i < reelCount; i++) {
                // Each reel has its own container, such as "reel_2", under the shared frame
                // container; a reel without one gets no frames.
                var reelContainer = iconFramesContainer.FindById<SceneObject>((FastString)string.Format(ReelPattern, i));
                if (reelContainer != null) {
                    // Length runs from 1 to the smaller of reelCount - 1 and lineCount, and index
                    // runs up to the count for that length. For example, on reel 2, length 1 and
                    // index 1 find "rt1_1texture", stored under "2_1_1".
                    for (var j = 1; j < reelCount && j <= _maxFrameCount.Length; j++) {
                        for (var k = 0; k < _maxFrameCount[j - 1]; k++) {
                            var iconFrame = reelContainer.FindById<SceneObject>((FastString)string.Format(IconFramePattern, j, k));
                            if (iconFrame != null) {
                                _iconFrames[GetIconFrameKey(i, j, k)] = iconFrame;
                            }
                        }
                    }
                }
            }
        }

        private void InitIconFrameAnticipators(ComplexGameComponent rootScene, int reelCount) {
            _iconFramesAnticipators = new Dictionary<string, SceneObject>();
            // Same length and index ranges as InitIconFrames, but ids such as "RT1_0states" are
            // searched in the whole root scene, so one anticipator serves every reel.
            for (var i = 1; i < reelCount && i <= _maxFrameCount.Length; i++) {
                for (var j = 0; j < _maxFrameCount[i - 1]; j++) {
                    var iconFrame = rootScene.FindById<SceneObject>((FastString)string.Format(IconFrameAnticipatorPattern, i, j));
                    if (iconFrame != null) {
                        _iconFramesAnticipators[GetIconFrameAnticipatorKey(i, j)] = iconFrame;
                    }
                }
            }
        }

        private void InitReelAnticipators(ComplexGameComponent rootScene, int reelCount) {
            // A single shared object, shown and hidden together with whichever per-reel
            // anticipator is active.
            _reelAnticipatorRT = rootScene.FindById<SceneObject>((FastString)ReelAnticipatorRTName);
            var reelAnticipatorContainer = rootScene.FindById<SceneObject>((FastString)ReelAnticipatorContainerName);
            _reelAnticipators = new Dictionary<int, SceneObject>();
            for (var i = 0; i < reelCount; i++) {
                // Reels without a container are left out, and each anticipator method checks
                // ContainsKey before using one.
                var reelContainer = reelAnticipatorContainer.FindById<SceneObject>((FastString)string.Format(ReelPattern, i));
                if (reelContainer != null) {
                    _reelAnticipators[i] = reelContainer;
                }
            }
        }

        private static string GetIconFrameKey(int reel, int length, int index) {
            return string.Format("{0}_{1}_{2}", reel, length, index);
        }

        private static string GetIconFrameAnticipatorKey(int length, int index) {
            return string.Format("{0}_{1}", length, index);
        }

        internal AbstractIntervalAction BuildPopupAnimation(int respinCount) {
            // A count of zero or a null popup yields an empty action.
            if (respinCount == 0 || _respinPopup == null) {
                return new EmptyAction();
            }
            // A positive count selects a state such as "left_3"; a negative count falls back to
            // "default". The popup plays that state, waits its duration, then returns to
            // "default".
            var stateName = string.Format(respinCount > 0 ? string.Format(RespinPopupStatePattern, respinCount) : DefaultState);
            return new SeriesAction(new FuncAction(() => _respinPopup.PostStateMachineEvent((FastString)stateName)), ActionPlans.Delay(_respinPopup.FindStateDuration((FastString)stateName)), new FuncAction(() => _respinPopup.PostStateMachineEvent((FastString)DefaultState)));
        }

        /// <summary>
        /// Returns two phases in sequence. The first is a parallel phase with every highlight and
        /// the hiding of restored stopped icons, padded by a delay as long as the longest
        /// animation. The second is a parallel phase that makes those icons visible again.
        /// </summary>
        internal AbstractIntervalAction BuildRespinLineAnimation(List<List<int>> viewReels, object[] restoredIconsIndexes, IEnumerable<RespinItemInfo> addedIconsInfo, int linesCount) {
            var animations = new List<AbstractIntervalAction>();
            var animationDisables = new List<AbstractIntervalAction>();
            var duration = 0.0f;
            if (restoredIconsIndexes != null && restoredIconsIndexes.Length > 0) {
                foreach (int index in restoredIconsIndexes.GetRestoredIndexes()) {
                    var i = index;
                    var reel = i % _engine.ReelConfig.ReelCount;
                    if (reel == 0) {
                        continue;
                    }
                    var line = i / _engine.ReelConfig.ReelCount;
                    var iconIndex = viewReels[reel][line];
                    // Only sticky ids are highlighted; an icon with no action named _animationName
                    // in the icon model is skipped too.
                    if (!SecretUnicornConst.StickyIcons.Contains(iconIndex)) {
                        continue;
                    }
                    var iconObject = _iconModel.Icon(0, iconIndex);
                    AbstractIntervalAction animation;
                    if (iconObject == null || !iconObject.Actions.TryGetValue((FastString)_animationName, out animation)) {
                        continue;
                    }
                    if (animation.Duration > duration) {
                        duration = animation.Duration;
                    }

                    var icon = _engine.GetStickyIconEntity(reel, line, iconIndex);
                    // Swaps the sticked loop for the highlight on the sticky entity, and after the
                    // highlight's duration swaps back.
                    animations.Add(new SequenceAction(new FuncAction(() => _engine.StopAnimation(icon, (FastString)_stickedName)), new FuncAction(() => _engine.StartAnimation(icon, (FastString)_animationName)), ActionPlans.Delay(animation.Duration), new FuncAction(() => _engine.StopAnimation(icon, (FastString)_animationName)), new FuncAction(() => _engine.StartAnimation(icon, (FastString)_stickedName))));
                }

                // Second pass over the same indexes, sticky or not. Each stopped entity is hidden
                // during the first phase and made visible again by animationDisables.
                foreach (var index in restoredIconsIndexes.GetRestoredIndexes()) {
                    var i = index;
                    var reel = i % _engine.ReelConfig.ReelCount;
                    if (reel == 0) {
                        continue;
                    }
                
                    var line = i / _engine.ReelConfig.ReelCount;
                    var icon = _engine.GetStopedEntity(reel, line);
                    var visibleIndex = _engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Visible);
                    animations.Add(new FuncAction(() => icon.Set(visibleIndex, false)));
                    animationDisables.Add(new FuncAction(() => icon.Set(visibleIndex, true)));
                }
            }

            // Turns added icons into items carrying Length and Index; an item is skipped unless
            // both its frame and its shared anticipator were cached.
            var addedIcons = addedIconsInfo.GetRespinIconsAnticipationParams(linesCount).ToList();
            if (addedIcons.Count > 0) {
                foreach (var addedIcon in addedIcons) {
                    var iconKey = GetIconFrameKey(addedIcon.Reel, addedIcon.Length, addedIcon.Index);
                    var rtKey = GetIconFrameAnticipatorKey(addedIcon.Length, addedIcon.Index);
                    if (!_iconFrames.ContainsKey(iconKey) || !_iconFramesAnticipators.ContainsKey(rtKey)) {
                        continue;
                    }
                    var icon = _engine.GetStopedEntity(addedIcon.Reel, addedIcon.Line);
                    var frame = _iconFrames[iconKey];
                    // A null stopped entity skips the item. The frame keeps its X and takes the
                    // icon's Y now, while the plan is built, not when it runs.
                    if (icon != null) {
                        frame.Model.Position = new Vector2D(frame.Model.Position.X, icon.Get<Vector2D>(_engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Position)).Y);
                        // The frame and anticipator stay in "show" for the anticipator's state
                        // duration, then reset to default.
                        var frameAnimDuration = _iconFramesAnticipators[rtKey].FindStateDuration((FastString)RTVisibleState);
                        if (frameAnimDuration > duration) {
                            duration = frameAnimDuration;
                        }
                        animations.Add(new SequenceAction(new FuncAction(() => frame.PostStateMachineEvent((FastString)RTVisibleState)), new FuncAction(() => _iconFramesAnticipators[rtKey].PostStateMachineEvent((FastString)RTVisibleState)), ActionPlans.Delay(frameAnimDuration), new FuncAction(() => frame.PostStateMachineEvent((FastString)DefaultState)), new FuncAction(() => _iconFramesAnticipators[rtKey].PostStateMachineEvent((FastString)DefaultState))));
                    }
                }
            }

            // Makes the first phase last at least as long as the longest tracked animation, even
            // when no other action was added.
            animations.Add(ActionPlans.Delay(duration));
            return new SequenceAction(new ParallelAction(animations), new ParallelAction(animationDisables));
        }

        /// <summary>
        /// Starts the sticked loop at once on each sticky icon at a restored position, with no
        /// highlight, decoding positions as above. A null array yields an empty action.
        /// </summary>
        internal AbstractIntervalAction BuildStaticAnimation(List<List<int>> viewReels, object[] restoredIconsIndexes) {
            if (restoredIconsIndexes == null) {
                return new EmptyAction();
            }
            var animations = new List<AbstractIntervalAction>();
            foreach (var index in restoredIconsIndexes.GetRestoredIndexes()) {
                var i = index;
                var reel = i % _engine.ReelConfig.ReelCount;
                if (reel == 0) {
                    continue;
                }
                var line = i / _engine.ReelConfig.ReelCount;
                var iconIndex = viewReels[reel][line];
                if (!SecretUnicornConst.StickyIcons.Contains(iconIndex)) {
                    continue;
                }
                var icon = _engine.GetStickyIconEntity(reel, line, iconIndex);
                animations.Add(new FuncAction(() => _engine.StartAnimation(icon, (FastString)_stickedName)));
            }
            return new ParallelAction(animations);
        }
        
        /// <summary>
        /// Returns an action that shows the reel's anticipator and the shared one, or an empty
        /// action if the reel has none.
        /// </summary>
        internal AbstractIntervalAction ShowReelAnticipator(int reel) {
            if (!_reelAnticipators.ContainsKey(reel)) {
                return new EmptyAction();
            }
            var showAnticipatorAction = new FuncAction(() => {
                _reelAnticipators[reel].PostStateMachineEvent((FastString)RTVisibleState);
                _reelAnticipatorRT.PostStateMachineEvent((FastString)RTVisibleState);
            });
            return showAnticipatorAction;
        }

        internal void SwitchReelAnticipator(IReelSoundModel sounds, bool isRespin, int reel, List<int> addedReels, List<int> spinedReels) {
            if (!isRespin) {
                return;
            }
            // Hides the stopped reel's anticipator and the shared one, and plays the reel's
            // anticipator sound if the reel is among the added reels.
            if (_reelAnticipators.ContainsKey(reel)) {
                _reelAnticipators[reel].PostStateMachineEvent((FastString)DefaultState);
                _reelAnticipatorRT.PostStateMachineEvent((FastString)DefaultState);
                if (addedReels.Contains(reel)) {
                    var soundObject = sounds.GetAnticipatorSound(reel, 0);
                    if (soundObject != null) {
                        soundObject.Play();
                    }
                }
            }

            // Moves the anticipator on to the next reel in spinedReels. With [1, 3, 4] and reel 3
            // stopping, reel 4 is shown, and after reel 4 nothing is. A reel missing from the list
            // gives IndexOf -1, so the first spined reel is shown.
            var nextReelIndex = spinedReels.IndexOf(reel) + 1;
            if (nextReelIndex < spinedReels.Count && _reelAnticipators.ContainsKey(spinedReels[nextReelIndex])) {
                _reelAnticipators[spinedReels[nextReelIndex]].PostStateMachineEvent((FastString)RTVisibleState);
                _reelAnticipatorRT.PostStateMachineEvent((FastString)RTVisibleState);
            }
        }

        /// <summary>
        /// Hides the anticipator only during a respin and only if the reel has one.
        /// </summary>
        internal void HideReelAnticipator(bool isRespin, int reel) {
            if (!isRespin || !_reelAnticipators.ContainsKey(reel)) {
                return;
            }
            _reelAnticipators[reel].PostStateMachineEvent((FastString)DefaultState);
            _reelAnticipatorRT.PostStateMachineEvent((FastString)DefaultState);
        }
    }
}
