/*
 * Helpers for this game's reel engine and spin responses. They force the drawable of icons at a
 * reel and line, read a stopped icon's position, and derive progressive-meter facts from two
 * consecutive responses. Only the first progressive state of each response is used.
 */
using System;
using System.Linq;
using Evtero;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Networking.Model;

using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.Slots.Games.Game336
{
    internal static class WizardOfLuckUtils
    {
        public static void ForceUpdate(this ReelEngine engine, int reel, int line, int newIndex)
        {
            var reelIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            var posIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.Position);
            var filter = engine.EntitiesEngine.GetFilterByIndex(reelIndex);
            var array = engine.EntitiesEngine.GetEntities(filter);
            var entityArray = array.Array;

            var drawableIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            // Every entity on the given reel whose Y equals line times the symbol height, within a
            // small tolerance, gets the new drawable index. More than one icon can therefore
            // change.
            foreach (var icon in entityArray)
            {
                int currentReel = icon.Get<int>(reelIndex);
                Vector2D position = icon.Get<Vector2D>(posIndex);
                if (currentReel == reel &&
                    Math.Abs(position.Y - line * engine.InternalConfig.SymbolSize.Y) < 0.00001f)
                {
                    icon.Set(drawableIndex, newIndex);
                }
            }
        }

        public static Vector2D GetIconPosition(this ReelEngine engine, int reel, int line)
        {
            var entity = engine.GetStopedEntity(reel, line);
            return entity.Get<Vector2D>(engine.EntitiesEngine.GetComponentIndex(ComponentNames.Position));
        }

        public static bool IsProgressiveWin(SpinResponseEx current, SpinResponseEx previous)
        {
            var currentProgressiveState = current.ProgressiveStates[0];
            var previousProgressiveState = previous.ProgressiveStates[0];
            // True when the meter stands exactly at its size, or when it dropped from a value that
            // was not already full. Example: with size 10, previous 8 and current 2 gives true,
            // while previous 10 and current 2 gives false.
            return currentProgressiveState.currentProgress == currentProgressiveState.progressiveSize ||
                   (currentProgressiveState.currentProgress < previousProgressiveState.currentProgress &&
                    previousProgressiveState.currentProgress != currentProgressiveState.progressiveSize);
        }

        public static int GetGiftedFeathers(SpinResponseEx current, SpinResponseEx previous)
        {
            // Returns 0 when there is no previous response or when no reel shows icon 17.
            if (previous == null || !current.ViewReels.Any(r => r.Contains(17)))
            {
                return 0;
            }
            var currentProgressiveValue = current.ProgressiveStates[0].currentProgress;
            var previousProgressiveValue = previous.ProgressiveStates[0].currentProgress;
            var incrementSize = currentProgressiveValue - previousProgressiveValue;
            var bonusCount = current.ViewReels.Sum(reel => reel.Count(icon => icon == 12));
            // A negative increment means the meter wrapped. With size 10, previous 8 and current
            // 3, the result is 10+3-8=5.
            if (incrementSize < 0)
            {
                incrementSize = current.ProgressiveStates[0].progressiveSize + currentProgressiveValue - previousProgressiveValue;
            }
            // Icons with id 12 on the reels are subtracted. For example, a gain of 5 with 2 such
            // icons returns 3, and the result can go negative.
            incrementSize -= bonusCount;
            return incrementSize;
        }
    }
}
