/*
 * Wraps a set model and builds one CardViewModel per card, in model order. Clicked starts as an
 * empty delegate, so invoking it needs no null check.
 */
using System;
using System.Linq;
using Linq.Extras;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.ViewModel
{
    public class SetViewModel : SetViewModelBase
    {
        public readonly SetModel Model;
        public readonly CardViewModel[] CardViewModels;

        public Action Clicked = () => { };

        public SetViewModel(SetModel model)
        {
            Model = model;
         
            CardViewModels = Model.Cards.Select(card => new CardViewModel(card)).ToArray(Model.Cards.Length);
        }
    }
}
