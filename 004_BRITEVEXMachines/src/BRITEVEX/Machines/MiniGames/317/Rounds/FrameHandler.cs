/*
 * Runs the pick loop for the current round. Each selection is sent to the processor, converted to
 * a ResultDto and animated on the round and the shared container, and the loop repeats while picks
 * reveal wins. Restore reapplies saved picks and total win to the current round, and the next
 * WaitForResult blocks those restored buttons. SetNext switches rounds and forgets restored picks.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame317.Rounds
{
    internal class FrameHandler
    {
        private readonly FrameContainer _frameContainer;

        /// <summary>
        /// Icons from the last Restore. It stays null until Restore supplies both icons and values,
        /// and SetNext resets it to null.
        /// </summary>
        private int[] _restoredIndexes;
        private FrameRound _curentFrame;

        public FrameHandler(FrameContainer frameContainer, FrameRound startFrame)
        {
            _frameContainer = frameContainer;
            _curentFrame = startFrame;
        }

        public void SetNext(FrameRound nextFrame)
        {
            _curentFrame = nextFrame;
            // Cleared so the new round does not block buttons that were restored for the previous
            // one.
            _restoredIndexes = null;
        }

        public void Restore(RestoreDto dto)
        {
            if (dto.Icons != null && dto.Values != null)
            {
                _restoredIndexes = dto.Icons;
                _curentFrame.Restore(dto.Icons, dto.Values);
            }
            // The total win is applied even when no icon or value data was restored.
            _frameContainer.SetTotalWin(dto.TotalWin);
        }
        
        public async Task<bool> WaitForResult(Processor processor)
        {
            var selection = _curentFrame.GetSelection();
            var resultConvertor = new ResultConvertor();

            // Restored picks are blocked before the loop so they cannot be selected again.
            if (_restoredIndexes != null && _restoredIndexes.Any())
            {
                _curentFrame.BlockRestored(_restoredIndexes);
            }

            // Null means undecided. A Win pick leaves it null, so the player keeps picking.
            bool? complete = null;
            while (complete == null)
            {
                var selectionResult = await selection.SelectionResult();
                var result = await processor.Process<ResultDto>(selectionResult, resultConvertor);
                await ShowResult(selectionResult.SelectedObject, result);
                
                if (result.ItemType != ResultDto.ItemTypes.Win)
                {
                    // Any non-Win outcome ends the round. Key yields true, while Bat or Null yield
                    // false.
                    complete = result.ItemType == ResultDto.ItemTypes.Key;
                }
            }

            return (bool) complete;
        }

        private async Task ShowResult(SceneObject item, ResultDto result)
        {
            switch (result.ItemType)
            {
                case ResultDto.ItemTypes.Bat: 
                    await ShowBatResult(item, result);
                    break;
                case ResultDto.ItemTypes.Win: 
                    await ShowWinResult(item, result);
                    break;
                case ResultDto.ItemTypes.Key: 
                    await ShowKeyResult(item, result);
                    break;
                // A Null result shows nothing, but it still ends the loop with false.
                case ResultDto.ItemTypes.Null: break;
            }
        }

        private async Task ShowBatResult(SceneObject item, ResultDto result)
        {
            await _curentFrame.ShowLoseResult(item, result.ItemValue);
            await _frameContainer.ShowBat(GetWinObject(item), result.TotalWin);
            await _curentFrame.DimButtons(result.ItemValues);
        }

        private async Task ShowWinResult(SceneObject item, ResultDto result)
        {
            await _curentFrame.ShowWinResult(item, result.ItemValue);
            await _frameContainer.ShowParticle(GetWinObject(item), result.TotalWin);
        }

        private async Task ShowKeyResult(SceneObject item, ResultDto result)
        {
            await _curentFrame.ShowKeyResult(item, result.ItemValue);
            await _frameContainer.ShowKeyFlight(GetWinObject(item));
            await _curentFrame.DimButtons(result.ItemValues);
        }

        private SceneObject GetWinObject(SceneObject item)
        {
            // The round's win holder is the animation target when it has one; otherwise the picked
            // object itself is used.
            return _curentFrame.GetWinHolder(item) ?? item;
        }
    }
}
