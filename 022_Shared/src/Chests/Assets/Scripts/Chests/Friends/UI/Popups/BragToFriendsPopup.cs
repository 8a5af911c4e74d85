/*
 * Binds a scene resource as a popup with a close button and a "next" button. It looks up its text
 * and button objects by id, sets the next button's label, and raises OnNextClick for each click.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Friends.UI
{
	[SceneResource("Popups/SlotPopups/sceneBragToFriends@.object")]
	public class BragToFriendsPopup : Popup<Unit>
	{
		/// <summary>
		/// Starts as an empty delegate, so a click with no subscribers still invokes safely instead
		/// of hitting null.
		/// </summary>
		private Action _onNextClick = () => { };

		public event Action OnNextClick
		{
			add { _onNextClick += value; }
			remove { _onNextClick -= value; }
		}

		protected TextSceneObject _line3Txt;
		protected TextSceneObject _line2Txt;
		protected Button _nextBtn;
		protected Button _closeBtn;
		protected IReadOnlyCollection<TextSceneObject> _titleTxt;
		protected TextSceneObject _btnName;

		public BragToFriendsPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
			// The base class handles closing through this button.
			HandleCloseButton(_closeBtn);
			_btnName.Text = AppResources.Popups_btnName_Next;
			_nextBtn.Clicked += () =>
			{
				_onNextClick();
			};
		}

		protected override void InitializeComponents()
		{
			_line3Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line3Txt"));
			_line2Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
			_nextBtn = _sceneObject.FindById<Button>(FastString.Make("NextBtn"));
			_closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
			// Several objects may share this id, so all of them are collected.
			_titleTxt = _sceneObject.FindAllById<TextSceneObject>(FastString.Make("TitleTxt"));
			// Searched only under the next button, not the whole scene.
			_btnName = _nextBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
			base.InitializeComponents();
		}
	}
}
