/*
 * Wraps the skip-video scene object: InitializeComponents finds the "skipBtn" node, its clicks are
 * re-raised as SkipClicked, and Position moves the whole control.
 */
using System;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;

namespace BRITEVEX.Shared.FeatureInfoVideo.View
{
	[SceneResource("Popups/LobbyPopups/sceneSkipVideoControl.object", ScreenConstructor.SharedCM)]
	public class SkipButton : UIControlV3
	{
		/// <summary>
		/// Starts with an empty handler, so raising it without subscribers does not throw.
		/// </summary>
		public event Action SkipClicked = () => { };
		public ButtonNode _skipBtn;

		public SkipButton(ContainerNode rootSceneObject, IHierarchicContentManager contentManager)
			: base(rootSceneObject, contentManager)
		{
			// _skipBtn must already have been found by InitializeComponents when this body runs.
			_skipBtn.Clicked += SkipButtonClicked;
		}

		public ButtonNode Button
		{
			get { return _skipBtn; }
		}

		void SkipButtonClicked()
		{
			SkipClicked();
		}

		public Vector2D Position
		{
			set { TransformModel.Position = value; }
		}

		/// <summary>
		/// These forward named events to the button's state machine.
		/// </summary>
		public void SkipBtn_NoSoundHover() { _skipBtn.PostStateMachineEvent("noSoundHover"); }
		public void SkipBtn_YesSoundHover() { _skipBtn.PostStateMachineEvent("yesSoundHover"); }
		public void SkipBtn_Up() { _skipBtn.PostStateMachineEvent("up"); }

		protected override void InitializeComponents()
		{
			_skipBtn = _sceneObject.FindById<ButtonNode>("skipBtn");
			base.InitializeComponents();
		}
	}
}
