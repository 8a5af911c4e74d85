/*
 * Merges the header, wand and indication view contracts into one apply screen. The screen adds
 * card views by index, fades them, sets a background, disables the close and arrow buttons, and
 * reports page turns through ChangePage.
 */
using System;
using Evtero.Scene.V3;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.ShinyWand.View.ApplyScreen.Header;
using BRITEVEX.ShinyWand.View.ApplyScreen.Wand;
using BRITEVEX.ShinyWand.View.Indication;

namespace BRITEVEX.ShinyWand.View.ApplyScreen
{
    /// <summary>
    /// IPresenterView is inherited both directly and through each base interface, and the language
    /// merges these into one.
    /// </summary>
    public interface IShinyWandApplyScreen : IShinyWandApplyScreenHeader, IPresenterView, IShinyWandView, IShinyWandIndication
    {
        event Action<ShinyWandPageDirection> ChangePage;

        void AddCard(int index, AbstractNode cardView);
        void ChangeCardFade(int index, bool isFaded);
        void ShowFade();
        void SetBackground(ImageStreamNode bg);
        void SetCloseButtonDisableState(bool value);
        void SetLeftArrowDisableState(bool value);
        void SetRightArrowDisableState(bool value);
    }
    
    /// <summary>
    /// Prev and Next are aliases of Left (0) and Right (1), so they compare equal to them.
    /// </summary>
    public enum ShinyWandPageDirection
    {
        Left,
        Right,
        Prev = Left,
        Next = Right
    }
}
