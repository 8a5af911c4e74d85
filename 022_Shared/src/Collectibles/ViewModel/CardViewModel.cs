using System;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.Wall.API.WallTrade;

namespace BRITEVEX.Shared.Collectibles.ViewModel
{
    public class CardViewModel
    {
        public event Action Clicked = () => { };
        public readonly CardModel Model;
        public CardAskState AskPanelState { get; set; }
        public WallTradeNextAskTimer TimeToNextAskTimer = new WallTradeNextAskTimer();

        public CardViewModel(CardModel model)
        {
            Model = model;
        }

        public void FireClicked()
        {
            Clicked();
        }

        //Костыль, при формировании CardModel из Set-a происходит создание копии CardModel (см. супер метод
        //CollectiblesModelLoader.CreateCardModel) из-за чего в первый раз при загрузке из кэша и создании
        //карточки субскрайб удаляется. Этот костыль похволяет обойти затык
        public void ResetClicked()
        {
            Clicked = () => { };
        }
    }
}
