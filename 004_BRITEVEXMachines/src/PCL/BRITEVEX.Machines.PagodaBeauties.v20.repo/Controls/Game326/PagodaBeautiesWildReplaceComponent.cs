/*
 * Redraws symbols when free spins end. Params.Symbols is read in pairs to build a map from one
 * symbol index to a drawable index. When EndOfFreeSpins is entered, each visible cell whose symbol
 * id is a key gets that mapped value written into its stopped entity's DrawableIndex component.
 * The handler is added in OnStart and removed in OnStop.
 */
namespace BRITEVEX.Machines.Slots.Games.Game326
{
    using System.Collections.Generic;
    using ReelsEngine.BaseGame.StateMachine.States;
    using Evtero.Ext;
    using Evtero.Entities;
    using Networking.Model;
    using Components;

    internal class PagodaBeautiesWildReplaceComponent : SlotComponentBase
    {
        private Dictionary<int, int> _map;

        protected override void OnInitialize()
        {
            _map = new Dictionary<int, int>();

            // Entries are taken two at a time, with entry i+1 giving the key and entry i the
            // value, so the list must hold an even count. If a key repeats, the last pair's value
            // wins.
            for (var i = 0; i < Params.Symbols.Count; i += 2)
            {
                var idToIndex = Params.Symbols[i + 1];
                var idToReplace = Params.Symbols[i];

                _map[idToIndex.Index] = idToReplace.ComplexIndex;
            }
        }

        protected override void OnStart()
        {
            StateMachine.EndOfFreeSpins.ParamedEntered += EndOfFreeSpinsOnParamedEntered;
        }

        protected override void OnStop()
        {
            StateMachine.EndOfFreeSpins.ParamedEntered -= EndOfFreeSpinsOnParamedEntered;
        }

        private void EndOfFreeSpinsOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // Foreach passes reel, line and symbol id for every visible cell; cells whose ids have
            // no mapping keep their drawing.
            current.ViewReels.Foreach((reel, line, id) =>
            {
                if (!_map.ContainsKey(id))
                {
                    return;
                }

                var entities = GameEnvironment.ReelEngine.GetStopedEntity(reel, line);
                // The component index is resolved by name, and the stopped entity at that cell is
                // set to the mapped drawable.
                var index1 = GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
                entities.Set(index1, _map[id]);
            });
        }   
    }
}
