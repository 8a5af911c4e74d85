/*
 * Loading screen built from a scene file: it binds named nodes of the loaded scene to fields,
 * hosts a WelcomeBonusLoadingIndicator inside the placeholder node, and drives child nodes by
 * sending string events to their state machines. The constructor adds the indicator to
 * _preloader_placeholder, and only InitializeComponents assigns that field, so those lookups must
 * have run before the constructor body. Progress reports and completion are ignored, so this
 * screen shows no real progress.
 */
using Evtero;
using Evtero.Components;
using Evtero.Core;
using Evtero.Events;
using Evtero.Graphics;
using Evtero.Graphics.Effects;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Providers;
using Evtero.Utils;


using SYDENOR.Common.UI;
using ContentSystem.Scenes;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.CommonViews.Coins.MainIconsTable;
using BRITEVEX.Machines.UI.Controls;
using BRITEVEX.CommonViews.Overlays;
using SYDENOR.Common.View;

namespace BRITEVEX.Machines.Controllers
{
	[SceneResource("Login/sceneLoading@.object", ScreenConstructor.V3Ctor, SceneVersion.V3)]
	public class LoadingScreenPreloader : PreloaderBase
	{
		public ControlNode _bgDefault;
		public ControlNode _progressStates;
		public ControlNode _preloader_placeholder;
		public ControlNode _txtContainer;
		public ControlNode _btnContainer;
		public ProgressBarNode _progressBar;
		public BitmapTextNode _txtDownload;
		public ButtonNode _btnCancel;
        
        /// <summary>
        /// Created in the constructor through the UI factory and kept as a child of the placeholder
        /// node; WithText writes its caption.
        /// </summary>
        private readonly WelcomeBonusLoadingIndicator _loadingIndicator;

		public LoadingScreenPreloader(ContainerNode rootNode, Evtero.Content.IHierarchicContentManager contentManager, UIFactory uiFactory)
			:base(rootNode, contentManager)
		{
		    _loadingIndicator = uiFactory.CreateAndInitialize<WelcomeBonusLoadingIndicator>();
            _preloader_placeholder.AddChild(_loadingIndicator);
        }
        
		public override void Done()
		{
		}

        public override Size GetSize()
		{
			return BoundingRect.Size;
		}
	    
		/// <summary>
		/// The reported value is dropped, and _progressBar is bound but never updated here.
		/// </summary>
		public override void Report(float value)
		{
		}
	    
		/// <summary>
		/// Returns this, so the caption can be set in the same expression that creates the
		/// preloader.
		/// </summary>
		public LoadingScreenPreloader WithText(string text){
			_loadingIndicator.SetText(text);
			return this;
		}

        
		/// <summary>
		/// Each of these methods sends one event name to a node's state machine. The name is passed
		/// as written, so it has to match an event that the scene defines.
		/// </summary>
		public void ProgressStates_Hide()
		{
			_progressStates.StateMachine.SendEvent(new ParamEvent<string>("hide"));
		}
        
		public void ProgressStates_Active()
		{
			_progressStates.StateMachine.SendEvent(new ParamEvent<string>("active"));
		}
        
		public void TxtContainer_Default()
		{
			_txtContainer.StateMachine.SendEvent(new ParamEvent<string>("default"));
		}
        
		public void TxtContainer_Show()
		{
			_txtContainer.StateMachine.SendEvent(new ParamEvent<string>("show"));
		}
        
		public void BtnContainer_Default()
		{
			_btnContainer.StateMachine.SendEvent(new ParamEvent<string>("default"));
		}
        
		public void BtnContainer_Show()
		{
			_btnContainer.StateMachine.SendEvent(new ParamEvent<string>("show"));
		}
        
		public void BtnCancel_Up()
		{
			this._btnCancel.StateMachine.SendEvent(new ParamEvent<string>("up"));
		}

	    protected override void InitializeComponents()
		{
			_bgDefault = _sceneObject.FindById<ControlNode>("BgDefault");
			_progressStates = _sceneObject.FindById<ControlNode>("progressStates");
			_preloader_placeholder = _sceneObject.FindById<ControlNode>("preloader_placeholder");
			_txtContainer = _sceneObject.FindById<ControlNode>("TxtContainer");
			_btnContainer = _sceneObject.FindById<ControlNode>("BtnContainer");
			// These three are looked up inside their parent containers, so the parents above must
			// be found first.
			_progressBar = _progressStates.FindById<ProgressBarNode>("progressBar");
			_txtDownload = _txtContainer.FindById<BitmapTextNode>("TxtDownload");
			_btnCancel = _btnContainer.FindById<ButtonNode>("BtnCancel");
			         
			base.InitializeComponents();
		}
	}
}
