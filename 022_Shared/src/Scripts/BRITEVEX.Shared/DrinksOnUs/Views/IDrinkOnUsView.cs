/*
 * View for the drink-on-us popup that is also a content view with a result, a presenter view and a
 * balance indication. It raises collect, back and fade-in events, takes shaker nodes and
 * multiplier texts by int index, sets the coin text and cocktails, and plays animations and one of
 * three win music levels.
 */
using System;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.BalanceAnimation;
using BRITEVEX.Presenters.Presenter;

namespace BRITEVEX.Shared.DrinksOnUs.Views
{
    public interface IDrinkOnUsView : IContentViewWithResult<Evtero.Unit, AbstractNode>, IPresenterView, IBalanceIndication
    {
        event Action OnCollectClicked;
        event Action OnFinishPopupFadeIn;
        event Action OnBackButtonClicked;

        CheckBoxNode ShareCheckBoxNode { get; }
        void AddShaker(int index, ContainerNode shakerNode);
        void SetMultiplierText(int index, string text);
        void PlayLucyAnimIdle();
        void PlayLucyAnimAction();
        void PlayShowPopupAnim();
        void SetCoinsAmount(string text);
        void PlayMusicBigWin();
        void PlayMusicMediumWin();
        void PlayMusicLowWin();
        void SetupWinCocktails(string type);
    }
}
