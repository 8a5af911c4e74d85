/*
 * Sets the drawable index of every entity that has a reel index to the icon at
 * viewReels[line][reel]. The outer list is indexed by line and the inner list by reel. Each
 * entity's line must therefore be a valid row index and its reel a valid index within that row.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Engine
{
    internal static class FreeFallReelEngineExtension
    {
        public static void ForceUpdate(this FreeFallReelsEngine engine, List<List<int>> viewReels)
        {
            var reelIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            var lineIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.LineIndex);
            var filter = engine.EntitiesEngine.GetFilterByIndex(reelIndex);
            var entities = engine.EntitiesEngine.GetEntities(filter);
            var entitiesArray = entities.Array;
            var drIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            for (int i = 0; i < entitiesArray.Length; i++)
            {
                var reel = entitiesArray[i].Get<int>(reelIndex);
                var line = entitiesArray[i].Get<int>(lineIndex);
                var drVal = viewReels[line][reel];
                entitiesArray[i].Set(drIndex, drVal);
            }
        }
    }
}
