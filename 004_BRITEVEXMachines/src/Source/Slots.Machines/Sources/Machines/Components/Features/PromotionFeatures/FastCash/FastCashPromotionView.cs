/*
 * Draws fast-cash values and win animations on reel icons through the reel engine. SetCash writes
 * the formatted per-reel values onto both the animated and static variants of one icon id.
 * ShowCash returns a timed sequence that starts every winning icon's animation and sound, waits
 * for the duration of the first icon's default action, and then stops both.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Entities;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common;
using SM.TextValueFormatter.Implementation.Container;
using static Evtero.Ext.Utils.Act;
using static Evtero.Ext.Utils.TextHelpers;

namespace BRITEVEX.Machines.Slots.Components.Promotions.FastCash
{
    using System;
    using System.Collections.Generic;
    using ReelsEngine;

    internal class FastCashPromotionView
    {
        private readonly ReelEngine _reelEngine;
        private readonly RangeFormatContainer _valueFormatter;

        public FastCashPromotionView(
            ReelEngine reelEngine,
            RangeFormatContainer valueFormatter)
        {
            _reelEngine = reelEngine;
            _valueFormatter = valueFormatter;
        }

        public void SetCash(int id, double[] valuesPerReel)
        {
            SetValues(id, valuesPerReel, true);
            SetValues(id, valuesPerReel, false);
        }

        public AbstractIntervalAction ShowCash(List<IconInfo> icons)
        {
            if (icons == null || icons.Count == 0)
            {
                // No icons yields a zero-length action, so the caller still receives an action it
                // can run.
                return new EmptyIntervalAction(0);
            }

            var icon = _reelEngine.IconModel.Icon(icons[0].ReelId, icons[0].IconId, true);
            // The wait length comes from the first winning icon's animated variant, using the
            // action keyed by the empty string. If that icon is missing, the wait is zero.
            int iconDurationInMilliSeconds = icon != null
                ? ((ControlNode)icon).Actions[string.Empty].DurationInMilliseconds
                : 0;

            var soundPlayer = _reelEngine.IconModel.GetIconSound(icons[0].IconId);

            return new SeriesAction(
                Code(() => ForeachIconEntity(icons, entity => _reelEngine.StartAnimation(entity, string.Empty))),
                Code(() => soundPlayer.Play()),
                Wait(iconDurationInMilliSeconds),
                Code(() => ForeachIconEntity(icons, entity => _reelEngine.StopAnimation(entity, string.Empty))),
                Code(() => soundPlayer.Stop()));
        }

        private void SetValues(int index, double[] valuesPerReel, bool animated)
        {
            for (int i = 0; i < valuesPerReel.Length; ++i)
            {
                // The loop index is the reel, so valuesPerReel[i] is written onto the icon with
                // this id on reel i.
                var icon = _reelEngine.IconModel.Icon(i, index, animated);
                if (icon != null)
                {
                    icon.ChangeText(_valueFormatter.Format(valuesPerReel[i]));
                }
            }
        }

        private void ForeachIconEntity(IReadOnlyList<IconInfo> icons, Action<Entity> action)
        {
            for (int i = 0; i < icons.Count; ++i)
            {
                // Stopped entities are looked up by reel and row each time the action runs, and
                // any that are missing are skipped.
                var entity = _reelEngine.GetStopedEntity(
                    icons[i].ReelId,
                    icons[i].RowId);

                if (entity != null)
                {
                    action(entity);
                }
            }
        }
    }
}
