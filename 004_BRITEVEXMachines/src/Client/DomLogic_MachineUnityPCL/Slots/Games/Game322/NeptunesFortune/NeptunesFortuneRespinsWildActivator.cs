/*
 * Keeps wilds stuck across respins by mapping icon ids to sticky ids and driving a
 * StickyIconsAnimator. Before a spin, ReplaceIcons snapshots the visible grid and swaps cells
 * already held by a sticky animation for random non-sticky icons from the spin strips. ApplyWilds
 * then writes the snapshot back and applies the sticky icons, so the two must run in that order.
 * Cells on the first reel are never made sticky.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Ext;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

namespace BRITEVEX.Machines.Slots.Games.Game322
{
    internal class NeptunesFortuneRespinsWildActivator
    {
        /// <summary>
        /// Keys are icon ids that can stick; values are the ids handed to the animator.
        /// </summary>
        private readonly Dictionary<int, int> _stickyIconsMap;
        private readonly StickyIconsAnimator _stickyIconsAnimator;
        /// <summary>
        /// Snapshot taken by ReplaceIcons. It stays set after ApplyWilds, so another ApplyWilds
        /// without a new ReplaceIcons writes the same grid again.
        /// </summary>
        private List<List<int>> _originalReels;

        public NeptunesFortuneRespinsWildActivator(ReelEngine engine, Dictionary<int, int> stickyIconsMap)
        {
            _stickyIconsAnimator = new StickyIconsAnimator(engine);
            _stickyIconsMap = stickyIconsMap;
        }

        public void RestoreWilds(List<List<int>> viewReels, object[] restoredIndexes)
        {
            int reelsCount = viewReels.Count();
            viewReels.Foreach((reel, line, value) =>
            {
                int index = reelsCount * line + reel;

                int stickyIcon;
                if (reel > 0 && _stickyIconsMap.TryGetValue(value, out stickyIcon) && restoredIndexes.Any(x => Convert.ToInt32(x) == index))
                {
                    _stickyIconsAnimator.StickOnAnimation(reel, line, stickyIcon);
                }
            });
        }

        public void StartWilds(List<List<int>> viewReels)
        {
            viewReels.Foreach((reel, line, value) =>
            {
                int stickyIcon;
                // Only cells for which CheckAnimations returns false get a new animation, so
                // repeated calls don't start a second one on the same cell.
                if (reel > 0 && _stickyIconsMap.TryGetValue(value, out stickyIcon) && !_stickyIconsAnimator.CheckAnimations(reel, line, stickyIcon))
                {
                    _stickyIconsAnimator.StickOnAnimation(reel, line, stickyIcon);
                }
            });
        }

        public void StopWilds()
        {
            _stickyIconsAnimator.StopAllAnimations();
        }

        public void ReplaceIcons(List<List<int>> viewReels, ISpinConfig spinConfig)
        {
            // Each reel list is copied, so the replacements below leave the snapshot intact. The
            // snapshot is taken even when there are no spin strips.
            _originalReels = viewReels.Select(x => new List<int>(x)).ToList();

            if (spinConfig.SpinedReels != null)
            {
                viewReels.Foreach((reel, line, value) =>
                {
                    int stickyIcon;
                    if (reel > 0 && _stickyIconsMap.TryGetValue(value, out stickyIcon) && _stickyIconsAnimator.CheckAnimations(reel, line, stickyIcon))
                    {
                        viewReels[reel][line] = GetRandomIcon(spinConfig, reel);
                    }
                });
            }
        }

        public void ApplyWilds(List<List<int>> viewReels)
        {
            if (_originalReels != null)
            {
                _originalReels.Foreach((reel, line, value) => viewReels[reel][line] = value);
            }

            _stickyIconsAnimator.ApplyStickyIcons();
        }

        public bool CheckUpOnWild(List<int> reel)
        {
            // True if any icon on the given reel is a key of the sticky map.
            return reel.Any(id => _stickyIconsMap.ContainsKey(id));
        }

        /// <summary>
        /// Picks uniformly among the strip's icons that are not sticky keys; the strip must contain
        /// at least one such icon.
        /// </summary>
        private int GetRandomIcon(ISpinConfig spinConfig, int reel)
        {
            List<int> freeIcons = spinConfig.SpinedReels[reel].Where(icon => !_stickyIconsMap.ContainsKey(icon)).ToList();
            int i = new Random().Next(freeIcons.Count());
            return freeIcons[i];
        }
    }
}
