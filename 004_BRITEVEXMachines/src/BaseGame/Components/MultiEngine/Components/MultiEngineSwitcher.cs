/*
 * Splits one combined reel grid into game fields, each a Rectangle in the mapping array indexed by
 * field id, and answers whether a field was or will be active by asking a lazily created activity
 * detector. GenerateIcons walks every mapped field, skips those the detector says weren't active,
 * cuts out the field's columns and rows, and emits one icon info per cell with both its local and
 * its grid-wide position. The extension class turns the per-field questions into arrays of field
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Providers;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public class MultiEngineSwitcher : IMultiEngineSwitcher
    {
        private readonly Lazy<IActivityDetector> _activityDetectorLazy;
        private readonly Rectangle[] _mapping;

        public MultiEngineSwitcher(Lazy<IActivityDetector> activityDetectorLazy, Rectangle[] mapping)
        {
            _activityDetectorLazy = activityDetectorLazy;
            _mapping = mapping;
        }

        /// <summary>
        /// Detector creation goes through here: the access that finds the Lazy not yet created also
        /// hands this switcher to a JunkActivityDetectorBase, while later accesses just return the
        /// cached value.
        /// </summary>
        private IActivityDetector ActivityDetector
        {
            get
            {
                if (_activityDetectorLazy.IsValueCreated)
                {
                    return _activityDetectorLazy.Value;
                }

                var detector = _activityDetectorLazy.Value;

                if (detector is JunkActivityDetectorBase junkDetector)
                {
                    junkDetector.InitSwitcher(this);
                }

                return detector;
            }
        }

        public bool WasActiveGameField(int gameFieldId, SpinResponseEx response)
        {
            return ActivityDetector.WasActive(gameFieldId, response);
        }

        public bool WillBeActiveGameField(int gameFieldId, SpinResponseEx response)
        {
            return ActivityDetector.WillBeActive(gameFieldId, response);
        }

        /// <summary>
        /// viewReels is indexed [column][row]. Example: a mapping of X=3, Y=1, Width=2, Height=3
        /// returns columns 3 and 4, each with rows 1 to 3. A rectangle reaching past the grid makes
        /// the list indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public List<List<int>> ExtractSubViewReels(int gameFieldId, List<List<int>> viewReels)
        {
            var subViewReels = new List<List<int>>();

            for (int x = _mapping[gameFieldId].X; x < _mapping[gameFieldId].X + _mapping[gameFieldId].Width; x++)
            {
                var resultReel = new List<int>();
                for (int y = _mapping[gameFieldId].Y; y < _mapping[gameFieldId].Y + _mapping[gameFieldId].Height; y++)
                {
                    resultReel.Add(viewReels[x][y]);
                }

                subViewReels.Add(resultReel);
            }

            return subViewReels;
        }

        public IReadOnlyList<ReelLinePositionIconInfo> GenerateIcons(SpinResponseEx response)
        {
            var result = new List<ReelLinePositionIconInfo>();

            var viewReels = response.ViewReels;
            for (int i = 0; i < _mapping.Length; i++)
            {
                if (!ActivityDetector.WasActive(i, response))
                {
                    continue;
                }

                var subViewReels = ExtractSubViewReels(i, viewReels);
                // viewReels.Count, the number of columns in the full grid, is passed as the row
                // stride for positions.
                result.AddRange(GenerateIconsForOneReel(i, _mapping[i].X, _mapping[i].Y, viewReels.Count, subViewReels));
            }

            return result;
        }

        /// <summary>
        /// i and j are the column and row inside the field; iconPosition is the row-major index in
        /// the full grid.
        /// </summary>
        private List<ReelLinePositionIconInfo> GenerateIconsForOneReel(int gameFieldId, int fieldOffsetX, int fieldOffsetY, int totalWidth, List<List<int>> subViewReels)
        {
            var result = new List<ReelLinePositionIconInfo>();
            for (int i = 0; i < subViewReels.Count; i++)
            {
                for (int j = 0; j < subViewReels[i].Count; j++)
                {
                    var iconId = subViewReels[i][j];
                    // Example: field offset X=5, Y=0, grid width 10, local column 1 and row 2 give
                    // 5 + 1 + (0 + 2) * 10 = 26.
                    var iconPosition = fieldOffsetX + i + (fieldOffsetY + j) * totalWidth;
                    result.Add(new ReelLinePositionIconInfo(i, j, iconPosition, iconId, gameFieldId));
                }
            }

            return result;
        }
    }

    public static class MultiEngineSwitcherExtension
    {
        /// <summary>
        /// Returns, in ascending order, the ids from 0 to enginesCount-1 for which the switcher
        /// reports the field will be active; with three engines and only field 1 active the result
        /// is [1].
        /// </summary>
        public static int[] GetWillBeActiveGameFields(this IMultiEngineSwitcher switcher, int enginesCount, SpinResponseEx response)
        {
            return Enumerable.Range(0, enginesCount)
                .Where(i => switcher.WillBeActiveGameField(i, response))
                .ToArray();
        }

        /// <summary>
        /// Same as above, for fields that were active in the response.
        /// </summary>
        public static int[] GetWasActiveGameFields(this IMultiEngineSwitcher switcher, int enginesCount, SpinResponseEx response)
        {
            return Enumerable.Range(0, enginesCount)
                .Where(i => switcher.WasActiveGameField(i, response))
                .ToArray();
        }
    }
}
