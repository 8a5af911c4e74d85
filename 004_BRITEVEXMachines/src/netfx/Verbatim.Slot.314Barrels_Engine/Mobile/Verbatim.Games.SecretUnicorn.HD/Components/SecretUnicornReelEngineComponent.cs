/*
 * When the game initialises from a respin response, replaces sticky icons whose cells were not
 * restored with random non-sticky icons on the stopped reels. The handler is attached to the
 * InitGame state in OnInitialize and detached in OnDispose, so it runs only while the component is
 * alive.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Scene;
using Evtero.Transition;
using ReelsEngine.BaseGame;
using ReelsEngine.ReelsSceneObjects;
using SF.Reactive;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Domains;
using BRITEVEX.Machines.Slots.Games.Common.Respin;
using BRITEVEX.Machines.Slots.Games.Common.SlotGameStateMachine;
using TransitionType = SYDENOR.Common.TransitionType;

namespace BRITEVEX.Machines.Slots.Games.Game304
{
    // ReSharper disable once InconsistentNaming
    internal class SecretUnicornReelEngineComponent : ReelEngineComponent
    {
        public SecretUnicornReelEngineComponent(Evtero.Game game) : base(game)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            StateMachine.InitGame.ParamedEntering += OnInitGame;
        }

        protected override void OnDispose()
        {
            StateMachine.InitGame.ParamedEntering -= OnInitGame;
            base.OnDispose();
        }

        private void OnInitGame(SpinResponseEx current, SpinResponseEx previous)
        {
            // There is nothing to do for non-respin responses or when no restored indexes were
            // sent.
            if (!RespinUtils.IsRespin(current) || current.RestoredIconsIndexes == null)
            {
                return;
            }

            var restoredIndexes = SecretUnicornUtils.GetRestoredIndexes(current.RestoredIconsIndexes);

            // Walks the grid in row-major order: with a SlotColumns of 5, i = 7 gives column 2 and
            // row 1. The same i is then checked against the restored indexes.
            for (var i = 0; i < Params.SlotColumns * Params.SlotRows; i++)
            {
                var column = i % Params.SlotColumns;
                // Cells in the first column are always left as they are.
                if (column == 0)
                {
                    continue;
                }

                var row = i / Params.SlotColumns;
                if ((SecretUnicornConst.StickyIcons.Contains(current.ViewReels[column][row]) &&
                     !restoredIndexes.Contains(i)))
                {
                    var e = GameEnvironment.ReelEngine.GetStopedEntity(column, row);
                    e.Set(GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex), SecretUnicornUtils.GetRandomNonStickyId());
                }
            }
        }
    }
}
