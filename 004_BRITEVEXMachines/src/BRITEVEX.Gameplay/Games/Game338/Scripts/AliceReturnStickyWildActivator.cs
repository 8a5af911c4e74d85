/*
 * Manages sticky wild icons on reels 1 and up during respins. View values are mapped through the
 * respin sticky map to drawable indexes. StartWilds and RestoreWilds then reuse or create sticky
 * entities, start their animations and record each one in CurrentWildsMap. ReplaceIcons keeps a
 * copy of the view and puts random non-sticky icons into cells already held by a running sticky
 * animation. ApplyWilds writes that copy back and applies the sticky wilds, so it relies on
 * ReplaceIcons having run first. StopWilds and RemoveAllWilds end the animations and unregister
 * the sticky entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Ext;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnStickyWildActivator
    {
        /// <summary>
        /// Entries are (reel, line, drawable index) for each wild started. StartWilds clears the
        /// list, but RestoreWilds only appends.
        /// </summary>
        public readonly List<Tuple<int, int, int>> CurrentWildsMap;

        /// <summary>
        /// Maps a view icon value to the drawable index of its sticky version. Unmapped values are
        /// never made sticky and are the only ones picked as replacements.
        /// </summary>
        private readonly Dictionary<int, int> _respinStickyIconsMap;
        private readonly int[] _reelsHeight;
        private readonly GameEnvironment _environment;

        private StickyIconsAnimator _stickyIconsAnimator;
        /// <summary>
        /// Created from the environment's reel engine on first use, then kept.
        /// </summary>
        private StickyIconsAnimator StickyIconsAnimator => _stickyIconsAnimator ?? (_stickyIconsAnimator = new StickyIconsAnimator(_environment.ReelEngine));

        private ReelsEngine.ReelEngine _engine;
        /// <summary>
        /// Read from the environment on first access and cached afterwards.
        /// </summary>
        private ReelsEngine.ReelEngine Engine => _engine ?? (_engine = _environment.ReelEngine);

        /// <summary>
        /// Deep copy of the view taken in ReplaceIcons. It stays null until then, and while null
        /// ApplyWilds restores nothing.
        /// </summary>
        private List<List<int>> _originalReels;

        public AliceReturnStickyWildActivator(GameEnvironment environment, 
                            Dictionary<int, int> respinStickyIconsMap)
        {
            _reelsHeight = environment.GameConfig.StaticConfig.ReelsHeight;
            _environment = environment;

            _respinStickyIconsMap = respinStickyIconsMap;
            CurrentWildsMap = new List<Tuple<int, int, int>>();
        }

        public void RestoreWilds(List<List<int>> viewReels, object[] restoredIndexes)
        {
            var reelsCount = viewReels.Count();

            viewReels.Foreach((reel, line, value) =>
            {
                var index = reelsCount * line + reel;

                int drawableIndex;
                // Reel 0 never gets a sticky wild, and only mapped icon values pass.
                if (reel <= 0 || !_respinStickyIconsMap.TryGetValue(value, out drawableIndex)) return;
                if (!restoredIndexes.Any(x => Convert.ToInt32(x) == index)) return;

                // Centres shorter reels: with LineCount 5 and reel height 3, the offset is
                // -(5-3)/2f = -1; with LineCount 4 it is -0.5.
                var verticalOffset = -(Engine.ReelConfig.LineCount - _reelsHeight[reel]) / 2f;
                StickOnAnimation(reel, line, drawableIndex, verticalOffset);
            });
        }

        public void StartWilds(List<List<int>> viewReels)
        {
            CurrentWildsMap.Clear();

            viewReels.Foreach((reel, line, value) =>
            {
                int drawableIndex;
                if (reel <= 0 || !_respinStickyIconsMap.TryGetValue(value, out drawableIndex)) return;
                // Cells whose sticky animation is already running are skipped, so they are neither
                // restarted nor recorded again.
                if (StickyIconsAnimator.CheckAnimations(reel, line, drawableIndex)) return;

                var verticalOffset = -(Engine.ReelConfig.LineCount - _reelsHeight[reel]) / 2f;
                StickOnAnimation(reel, line, drawableIndex, verticalOffset);
            });
        }

        private void StickOnAnimation(int reel, int line, int drawableIndex, float verticalOffset, FastString animationName = null)
        {
            // An existing sticky entity at the cell is reused, and a new one with the offset is
            // created only when none exists. If both give null, the cell is neither animated nor
            // recorded.
            var iconEntity = Engine.GetStickyIconEntity(reel, line, drawableIndex) ??
                             AliceReturnUtils.CreateStickyIconEntityWithOffset(Engine, reel, line, drawableIndex, verticalOffset);
            if (iconEntity == null) return;

            Engine.StartAnimation(iconEntity, animationName ?? (FastString) string.Empty);
            CurrentWildsMap.Add(new Tuple<int, int, int>(reel, line, drawableIndex));
        }

        public void StopWilds()
        {
            StickyIconsAnimator.StopAllAnimations();
        }

        public void RemoveAllWilds()
        {
            StopWilds();
            var entities = Engine.EntitiesEngine.GetStickyEntities();
            foreach (var entity in entities.Array)
                Engine.EntitiesEngine.UnregisterEntity(entity);
        }
        
        public void ReplaceIcons(List<List<int>> viewReels, ReelsEngine.BaseGame.Config.ISpinConfig spinConfig)
        {
            // The copy is taken before the SpinedReels check, so ApplyWilds restores the view even
            // when nothing is replaced.
            _originalReels = viewReels.Select(x => x.ToList()).ToList();
            if (spinConfig.SpinedReels == null) return;

            viewReels.Foreach((reel, line, value) =>
            {
                int drawableIndex;
                if (reel <= 0 || !_respinStickyIconsMap.TryGetValue(value, out drawableIndex)) return;
                // Only mapped cells with a running sticky animation get a random replacement;
                // other mapped cells keep their value.
                if (!StickyIconsAnimator.CheckAnimations(reel, line, drawableIndex)) return;

                viewReels[reel][line] = GetRandomIcon(spinConfig, reel);
            });
        }

        public void ApplyWilds(List<List<int>> viewReels)
        {
            // Writes each saved value back by reel and line, undoing ReplaceIcons; the view must
            // be at least the saved shape.
            _originalReels?.Foreach((reel, line, value) => { viewReels[reel][line] = value; });

            AliceReturnUtils.ApplyStickyWilds(Engine, _respinStickyIconsMap);
        }

        private int GetRandomIcon(ReelsEngine.BaseGame.Config.ISpinConfig spinConfig, int reel)
        {
            // The reel's strip must hold at least one icon outside the sticky map; otherwise
            // indexing the empty list throws.
            var spinConfigIcons = spinConfig.SpinedReels[reel]
                .Where(icon => !_respinStickyIconsMap.ContainsKey(icon))
                .ToList();

            var rnd = new Random();
            var replaceIcon = rnd.Next(spinConfigIcons.Count());
            var newIcon = spinConfigIcons[replaceIcon];

            return newIcon;
        }
    }
}
