/*
 * Binds the popup's scene objects to fields by id and offers helpers that post state events
 * straight to the page container and arrow buttons. Buttons are looked up on the root scene object
 * and texts inside the Pages object. Ids that occur on several pages are collected with
 * FindAllById. The constructor in the other part of this partial class subscribes to the buttons
 * right after the base constructor, so these lookups must have filled the fields by then.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Machines.Views;
using AbstractButton = Evtero.SceneV2.Widgets.AbstractButton;

namespace BRITEVEX.Shared.Machines.Views
{
    public partial class RemoveGameInfoPopup : Popup<Unit>
    {
        protected Button _page3Btn;
        protected Button _page2Btn;
        protected Button _page1Btn;
        protected Button _closeBtn;

        protected SceneObject _pages;

        protected Button _rightBtn;
        protected Button _leftBtn;

        protected TextSceneObject _line3NumTxt;
        protected TextSceneObject _line5Txt;
        protected TextSceneObject _line4Txt;
        protected TextSceneObject _line3STxt;
        protected TextSceneObject _line21Txt;
        protected TextSceneObject _line2STxt;
        protected TextSceneObject _line2Txt;
        protected MultilineTextSceneObject _line1Txt;
        protected MultilineTextSceneObject _titleTxt;
        protected System.Collections.Generic.IReadOnlyCollection<MultilineTextSceneObject> _pagesLine2NumTxt;
        protected System.Collections.Generic.IReadOnlyCollection<MultilineTextSceneObject> _pagesLine1NumTxt;
        protected System.Collections.Generic.IReadOnlyCollection<MultilineTextSceneObject> _pagesLine3Txt;

        /// <summary>
        /// Maps page index to the Pages state event; only 0, 1 and 2 exist, so any other index
        /// throws KeyNotFoundException.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<int, FastString> _states = new System.Collections.Generic.Dictionary<int, FastString>
        {
            { 0, FastString.Make("ShowPage1") },
            { 1, FastString.Make("ShowPage2") },
            { 2, FastString.Make("ShowPage3") }
        };
        /// <summary>
        /// Current page index, kept within 0..2 by the arrow and swipe handlers.
        /// </summary>
        private int _page;

        /// <summary>
        /// Arrow state events: up while the arrow can still move the page, dis on the first or last
        /// page.
        /// </summary>
        public static class BtnState
        {
            public static readonly FastString Enabled = FastString.Make("up");
            public static readonly FastString Disabled = FastString.Make("dis");
        }

        protected override void InitializeComponents()
        {
            _page3Btn = _sceneObject.FindById<Button>(FastString.Make("Page3Btn"));
            _page2Btn = _sceneObject.FindById<Button>(FastString.Make("Page2Btn"));
            _page1Btn = _sceneObject.FindById<Button>(FastString.Make("Page1Btn"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            _pages = _sceneObject.FindById<SceneObject>(FastString.Make("Pages"));
            _rightBtn = _sceneObject.FindById<Button>(FastString.Make("RightBtn"));
            _leftBtn = _sceneObject.FindById<Button>(FastString.Make("LeftBtn"));
            // Text lookups start at _pages, so they find only objects inside the page container.
            _line3NumTxt = _pages.FindById<TextSceneObject>(FastString.Make("Line3NumTxt"));
            _line5Txt = _pages.FindById<TextSceneObject>(FastString.Make("Line5Txt"));
            _line4Txt = _pages.FindById<TextSceneObject>(FastString.Make("Line4Txt"));
            _line3STxt = _pages.FindById<TextSceneObject>(FastString.Make("Line3STxt"));
            _line21Txt = _pages.FindById<TextSceneObject>(FastString.Make("Line21Txt"));
            _line2STxt = _pages.FindById<TextSceneObject>(FastString.Make("Line2STxt"));
            _line2Txt = _pages.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            _line1Txt = _pages.FindById<MultilineTextSceneObject>(FastString.Make("Line1Txt"));
            _titleTxt = _pages.FindById<MultilineTextSceneObject>(FastString.Make("TitleTxt"));
            // These ids repeat across pages, so every match is kept.
            _pagesLine2NumTxt = _pages.FindAllById<MultilineTextSceneObject>(FastString.Make("Line2NumTxt"));
            _pagesLine1NumTxt = _pages.FindAllById<MultilineTextSceneObject>(FastString.Make("Line1NumTxt"));
            _pagesLine3Txt = _pages.FindAllById<MultilineTextSceneObject>(FastString.Make("Line3Txt"));

            base.InitializeComponents();
        }

        /// <summary>
        /// These helpers post raw ParamEvent events to the state machines without updating _page,
        /// so afterwards the arrows and _page may not match the shown page.
        /// </summary>
        public void Pages_ShowPage3()
        {
            _pages.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowPage3"));
        }

        public void Pages_ShowPage2()
        {
            _pages.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowPage2"));
        }

        public void Pages_ShowPage1()
        {
            _pages.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowPage1"));
        }

        public void RightBtn_Up()
        {
            _rightBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"up"));
        }

        public void RightBtn_Dis()
        {
            _rightBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"dis"));
        }

        public void LeftBtn_Up()
        {
            _leftBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"up"));
        }

        public void LeftBtn_Dis()
        {
            _leftBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"dis"));
        }
    }
}
