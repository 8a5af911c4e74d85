/*
 * Wraps the login scene with two buttons and re-raises their clicks as the LaterClicked and
 * FacebookClicked events. Subscribers attach through custom event accessors that forward to
 * private delegates. The constructor routes LaterBtn clicks to the first delegate and ConnectBtn
 * clicks to the second.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using System;

namespace BRITEVEX.Arena.Login.UI
{
    [SceneResource("Login/LoginScreen/sceneLoginScreen@.object", ScreenConstructor.Create)]
    public class LoginScreen : UIControl
    {
        protected TextSceneObject _line1Text;
        protected TextSceneObject _line2Text;
        protected Button _laterBtn;
        protected Button _connectBtn;
        protected TextSceneObject _laterBtnBtnName;
        protected TextSceneObject _connectBtnBtnName;

        public event Action LaterClicked
        {
            add { _laterClicked += value;}
            remove{ _laterClicked -= value;}
        }

        public event Action FacebookClicked
        {
            add { _facebookClicked += value; }
            remove { _facebookClicked -= value; }
        }

        /// <summary>
        /// Each delegate starts with an empty handler, so invoking it with no subscribers does
        /// nothing instead of throwing. Removing every added handler still leaves that empty one in
        /// place.
        /// </summary>
        private Action _laterClicked = delegate { };
        private Action _facebookClicked = delegate { };

        public LoginScreen(SceneObject rootSceneObject) : 
            base(rootSceneObject)
        {
            // These lambdas read the delegate fields at click time, so handlers added or removed
            // after construction are still honored.
            _laterBtn.Clicked += () => _laterClicked();
            _connectBtn.Clicked += () => _facebookClicked();            
        }

        protected override void InitializeComponents()
        {
            _line1Text = _sceneObject.FindById<TextSceneObject>("Line1Text");
            _line2Text = _sceneObject.FindById<TextSceneObject>("Line2Text");
            _laterBtn = _sceneObject.FindById<Button>("LaterBtn");
            _connectBtn = _sceneObject.FindById<Button>("ConnectBtn");
            _laterBtnBtnName = _laterBtn.FindById<TextSceneObject>("BtnName");
            _connectBtnBtnName = _connectBtn.FindById<TextSceneObject>("BtnName");
            base.InitializeComponents();
        }
    }
}
