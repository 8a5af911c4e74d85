/*
 * Builds a NoWinLinesActionPlanBuilder and stores it in GameEnvironment.ActionPlanBuilder. Its
 * inputs are objects already held by GameEnvironment plus the slot's wild and scatter icon lists.
 * The line model, render object, activators, sound models and slot state are read at this moment,
 * so the components that set them need to have initialized earlier.
 */
using System.Collections.Generic;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.NoWinLinesSlot
{
    public class NoWinLinesActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
       protected override void OnInitialize()
       {
          GameEnvironment.ActionPlanBuilder = new NoWinLinesActionPlanBuilder(
             GameEnvironment.ReelEngine, 
             GameEnvironment.LineModel,
             GameEnvironment.LineRenderObject,
             new Evtero.FastString(""),
             GameEnvironment.AnticipatorActivator, 
             GameEnvironment.WildActivator,
             GameEnvironment.FeatureActivator,
             Params.WildIcons,
             Params.ScatterIcons,
             new BaseWildEnumerator(1),      
             GameEnvironment.RegularSpinSoundModel,
             GameEnvironment.FreeSpinSoundModel,
             GameEnvironment.SlotState,
             _emptyList,
             _emptyList,
             _emptyList,
             _emptyList,
             _emptyList,
             _emptyList);
      }

       /// <summary>
       /// One zero-capacity list serves as all six list arguments. Field initializers run before
       /// any method, so the list exists when OnInitialize reads it.
       /// </summary>
       private readonly List<int> _emptyList = new List<int>(0);
    }
}
