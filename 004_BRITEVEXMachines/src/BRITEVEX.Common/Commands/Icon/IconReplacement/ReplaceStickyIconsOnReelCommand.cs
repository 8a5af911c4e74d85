/*
 * Overwrites the sticky icons on one reel's icon array with random icons, using the current spin
 * response to decide which sticky icons apply. Execute picks a sticky-icon list and keeps the
 * entries that sit on this reel and whose icon id is in the config's target set. It pairs each
 * kept entry with a random id from the config's source set and hands the pairs to
 * ReplaceIconsOnReelCommand, which edits the caller's array in place. ResponseReplacementConfig
 * holds the two id sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Linq.Extras;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconReplacement;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.IconReplacement
{
    public class ReplaceStickyIconsOnReelCommand : ICommand
    {
        private readonly int _reelIndex;
        private readonly int[] _reelIcons;
        private readonly SpinResponseEx _currentResponse;
        private readonly ResponseReplacementConfig _replacementConfig;
        private readonly Random _random = new Random();

        public ReplaceStickyIconsOnReelCommand(int reelIndex, int[] reelIcons, SpinResponseEx currentResponse, ResponseReplacementConfig replacementConfig)
        {
            _reelIndex = reelIndex;
            _reelIcons = reelIcons;
            _currentResponse = currentResponse;
            _replacementConfig = replacementConfig;
        }

        public void Execute()
        {
            // Nothing happens when the response has no sticky icons or when the last round was a
            // free-spin round.
            if (_currentResponse.StickyIcons.HasStickyIcons && !_currentResponse.Spin.WasFreeSpinsLastRound)
            {
                // A round that added free spins uses NewStickyIcons; any other round uses the full
                // StickyIcons list.
                var stickyIcons = (_currentResponse.Spin.WereFreeSpinsAdded
                    ? _currentResponse.StickyIcons.NewStickyIcons
                    : _currentResponse.StickyIcons.StickyIcons)
                    .Where(s => s.ReelIndex == _reelIndex && _replacementConfig.ReplacementTarget.IndexOf(s.IconId) != -1);

                // The Where query is lazy, so the filtering runs here, once, while
                // GetIconReplacementInfos enumerates it.
                new ReplaceIconsOnReelCommand(_reelIcons, _reelIndex, GetIconReplacementInfos(stickyIcons)).Execute();
            }
        }

        private List<ReplaceIconInfo> GetIconReplacementInfos(IEnumerable<ReelLinePositionIconInfo> iconInfos)
        {
            var replaceIconInfos = new List<ReplaceIconInfo>();

            foreach (var iconInfo in iconInfos)
            {
                // The first constructor argument is the random pick from ReplacementSource, the
                // second is the sticky icon's own id.
                replaceIconInfos.Add(new ReplaceIconInfo(GetRandomIconId(), iconInfo.IconId, iconInfo));
            }

            return replaceIconInfos;
        }

        /// <summary>
        /// Picks uniformly from ReplacementSource; an empty source makes Next(0) return 0 and the
        /// index throw, but only when at least one sticky icon matched.
        /// </summary>
        private int GetRandomIconId()
        {
            return _replacementConfig.ReplacementSource[_random.Next(_replacementConfig.ReplacementSource.Length)];
        }
    }

    public class ResponseReplacementConfig
    {
        public int[] ReplacementTarget { get; }

        public int[] ReplacementSource { get; }

        public ResponseReplacementConfig(int[] replacementTarget, int[] replacementSource)
        {
            ReplacementTarget = replacementTarget;
            ReplacementSource = replacementSource;
        }
    }
}
