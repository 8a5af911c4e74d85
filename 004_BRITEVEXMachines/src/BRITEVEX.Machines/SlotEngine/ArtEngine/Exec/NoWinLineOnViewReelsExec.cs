/*
 * Replaces the visible icons of one game field with a randomly generated grid, gated by a
 * condition on the animation message. A grid of countReel columns of countLine ids is drawn from
 * the configured icon list, handed to KillWinLinesOnViewReelsCommand with the icon list, the same
 * Random and the argument 3, then written to the reel engine. A second pass randomises the top
 * upperLine rows of the stopped entities. All work is synchronous.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using Linq.Extras;
using Evtero.Ext;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.Components.ComponentTypes;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using System.Collections.ObjectModel;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class NoWinLineOnViewReelsExec : BaseExec
    {
        private readonly string _condition;
        private readonly string _gameField;
        private readonly string _iconIds;
        private readonly string _countLine;
        private readonly string _countReel;
        private readonly string _upperLine;
        private readonly ReadOnlyCollection<ReelEngine> _reelEngines;

        public NoWinLineOnViewReelsExec(string condition, string gameField, string iconIds, string countLine, string countReel, string upperLine, 
            ReadOnlyCollection<ReelEngine> reelEngines) : base(null)
        {
            _condition = condition;
            _gameField = gameField;
            _iconIds = iconIds;
            _countLine = countLine;
            _countReel = countReel;
            _upperLine = upperLine;
            _reelEngines = reelEngines;
        }

        public override void Exec(AnimationContext context)
        {

            if (!SlotEngineExt.GetCondition(_condition, context.Message))
            {
                // A false condition ends the context at once without touching the reels.
                context.Ended();
                return;
            }

            var gameField = int.Parse(SlotEngineExt.ModifyName(_gameField, context.Message));
            var iconIds = SlotEngineExt.GetIntArrFromString(SlotEngineExt.ModifyName(_iconIds, context.Message));
            var countLine = int.Parse(SlotEngineExt.ModifyName(_countLine, context.Message));
            var countReel = int.Parse(SlotEngineExt.ModifyName(_countReel, context.Message));
            // An empty upperLine string means the second pass writes no rows.
            var upperLine = string.IsNullOrEmpty(_upperLine) ? 0 : int.Parse(SlotEngineExt.ModifyName(_upperLine, context.Message));

            // hand is indexed [reel][row]: each inner list is one reel column of countLine icon
            // ids.
            List<List<int>> hand = new List<List<int>>();

            // One Random instance is shared by the grid fill, the win-line command and the second
            // pass.
            Random randomizer = new Random();

            for (int reelIndex = 0; reelIndex < countReel; reelIndex++)
            {
                List<int> column = new List<int>(countLine);
                for (int rowIndex = 0; rowIndex < countLine; rowIndex++)
                {
                    // Next(n) returns 0 to n-1, so with four icon ids idIndex is 0, 1 or 2.
                    int idIndex = randomizer.Next(iconIds.Length - 1);
                    column.Add(iconIds[idIndex]);
                }

                hand.Add(column);
            }

            new KillWinLinesOnViewReelsCommand(hand, iconIds, randomizer, 3).Execute();
         
            var engine = _reelEngines[gameField];
            // The grid is applied after the win-line command, so any change that command makes to
            // hand reaches the reels.
            new ReplaceIconsEntitiesOnViewReelsCommand(engine, hand).Execute();
            
            // The second pass writes ids straight into the drawable-index component of stopped
            // entities, not through the replacement command.
            var drawableIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            for (int reelIndex = 0; reelIndex < countReel; reelIndex++)
            {
                for (int rowIndex = 0; rowIndex < upperLine; rowIndex++)
                {
                    // Here the range shrinks with the row: with five ids, row 0 picks from indices
                    // 0 to 4 and row 1 from 0 to 3.
                    int idIndex = randomizer.Next(iconIds.Length - rowIndex);
                    engine.GetStopedEntity(reelIndex, rowIndex).TrySetEntityIndex(drawableIndex, iconIds[idIndex]);
                }
            }

            context.Ended();
        }
    }
}
