/*
 * Portrait loading-scene view bound to its scene resource. InitializeComponents finds the nodes by
 * id. The public methods show progress, download size and the cancel button by posting named
 * events to the scene's state machines, and cancel clicks are raised again as CancelButtonClicked.
 */
using System;
using ContentSystem.Scenes;
using Core.Utils;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.View;
using BRITEVEX.Promotions.Utils;

namespace BRITEVEX.Arena.Splash
{
	[SceneResource(path: "Login/sceneLoading@.object", screenConstructor: ScreenConstructor.Embedded, sceneVersion: SceneVersion.SxPortrait)]
	public class RegularSplashScreen : UIControlV3, ISplashScreenView
	{
		/// <summary>
		/// Starts with an empty handler, so Invoke needs no null check.
		/// </summary>
		public event Action CancelButtonClicked = () => { };
		
		public ControlNode _bgDefault;
		public ControlNode _progressStates;
		public ControlNode _preloader_placeholder;
		public ControlNode _txtContainer;
		public ControlNode _btnContainer;
		public ProgressBarNode _progressBar;
		public BitmapTextNode _txtDownload;
		public ButtonNode _btnCancel;
		public BitmapTextNode _txtPause;

		public RegularSplashScreen(ContainerNode rootNode, IHierarchicContentManager contentManager)
			: base(rootNode, contentManager)
		{
			// Relies on _btnCancel already being assigned by InitializeComponents, because it is
			// assigned nowhere else.
			_btnCancel.Clicked += () => { CancelButtonClicked.Invoke(); };
		}

		public AbstractNode AsNode => this;
		
		public void UpdateProgress(double progressValue)
		{
			// Posts "active" on every update so the progress group is in its active state when the
			// value is set. The double is narrowed to float.
			ProgressStates_Active();
			_progressBar.Numeric.Value = (float)progressValue;
		}

		public void ShowCancelDownloadButton()
		{
			BtnContainer_Show();
		}

		public void ShowRemainingDownloadSizeText(int megabytes)
		{
			TxtContainer_Show();
			_txtDownload.TextLineRenderer.Text = megabytes.ToCommaSeparatedString();
		}

		public void HideCancelDownloadButton()
		{
			// Posting "default" returns the container to the state it leaves with
			// BtnContainer_Show.
			BtnContainer_Default();
		}

		public void HideRemainingDownloadSizeText()
		{
			TxtContainer_Default();
		}
		
		#region component_methods
		/// <summary>
		/// Event names must match the state-machine events defined in the scene file, and nothing
		/// here checks that they do.
		/// </summary>
		public void ProgressStates_Hide()
		{
			_progressStates.PostStateMachineEvent("hide");
		}
		public void ProgressStates_Active()
		{
			_progressStates.PostStateMachineEvent("active");
		}
		public void TxtContainer_Default()
		{
			_txtContainer.PostStateMachineEvent("default");
		}
		public void TxtContainer_Show()
		{
			_txtContainer.PostStateMachineEvent("show");
		}
		public void BtnContainer_Default()
		{
			_btnContainer.PostStateMachineEvent("default");
		}
		public void BtnContainer_Show()
		{
			_btnContainer.PostStateMachineEvent("show");
		}
		public void BtnCancel_Up()
		{
			_btnCancel.PostStateMachineEvent("up");
		}
		#endregion

		protected override void InitializeComponents()
		{
			_bgDefault = _sceneObject.FindById<ControlNode>("BgDefault");
			_progressStates = _sceneObject.FindById<ControlNode>("progressStates");
			_preloader_placeholder = _sceneObject.FindById<ControlNode>("preloader_placeholder");
			_txtContainer = _sceneObject.FindById<ControlNode>("TxtContainer");
			_btnContainer = _sceneObject.FindById<ControlNode>("BtnContainer");
			// These children are searched under parents that were already found, so these lookups
			// must stay after the parent lookups.
			_progressBar = _progressStates.FindById<ProgressBarNode>("progressBar");
			_txtDownload = _txtContainer.FindById<BitmapTextNode>("TxtDownload");
			_btnCancel = _btnContainer.FindById<ButtonNode>("BtnCancel");
			_txtPause = _btnCancel.FindById<BitmapTextNode>("txtPause");

			base.InitializeComponents();
		}
	}
}
