/*
 * A ten-item pick round: each pick disables the chosen button, writes the level amount on it and
 * sets it to a win or lose state, and a won round ends by showing a found message.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame328.Rounds
{
    using System.Threading.Tasks;
    
    using Infra;

    using Evtero.Common;
    using Evtero.Ext;
    using Evtero.Scene;
    
    using NewMinigameEngine.Helpers;

    
    internal class DancersRound : BaseRound
    {
        private SceneObject _messageFinded;
        
        protected override string ScenePath => "bonus/round3/scene.object";
        protected override int ItemsCount => 10;
        
        public override void Restore()
        {
            base.Restore();
            if (_isWinRound)
            {
                var restore = _initDto as RestoreBigCityDto;
                // After the base restores the picked buttons, a round that was already won also
                // puts its winning button into the win state.
                _items[restore.WinPosition].ToState("win");
            }
        }
        
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _messageFinded = Scene.BFSearch<SceneObject>("text_you_found");
        }

        protected override void ItemAnimation(bool isWin, SceneObject selectedItem, long levelAmount)
        {
            base.ItemAnimation(isWin, selectedItem, levelAmount);
            
            selectedItem.IsTouchable = false;
            selectedItem.ChangeText(levelAmount);
            selectedItem.ToState(isWin ? "win" : "lose");
        }
        
        public override async Task<BigCityDto> WaitForResult(Processor processor)
        {
            var dto = await base.WaitForResult(processor);
            // WinRound is set by the base only after all pick animations end, so this message
            // plays last.
            if (dto.WinRound)
            {
                await _messageFinded.ToStateAsync("show");
            }
            return dto;
        }
    }
}
