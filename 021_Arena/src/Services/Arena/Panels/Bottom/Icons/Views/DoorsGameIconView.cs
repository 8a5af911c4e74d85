using System;
using System.Collections.Generic;
using System.IO;
using Evtero.Components;
using Evtero.Content;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.View.Customization;
using SYDENOR.Common.Utils;
using BRITEVEX.DoorsGame.API;
using BRITEVEX.DynamicAssets.API;
using SM.Localization.API.PluralText;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
	/// <summary>
	/// The doors game's lobby icon: a button, the running game's name and lobby image (the doors game's dynamic assets
	/// <see cref="DoorsGameDynamicAssetsComposer.FeatureNameAssetName"/> and <see cref="DoorsGameDynamicAssetsComposer.LobbyIconAssetName"/>,
	/// put in through the dynamic assets customization) and the time left; disabled until the controller activates it.
	/// </summary>
	[SceneResource("BottomBar/Icons/sceneDoorsGameIcon.object", ScreenConstructor.DefaultConstructor)]
	public class DoorsGameIconView : UIControlV3, IExpirableFeatureIcon, ICustomizableViewItem
	{
		private const string PluralDayTemplate = "plural_day_{0}";

		private readonly IPluralTextResolver _pluralDayTextResolver;
		private readonly Dictionary<string, Action<Stream>> _customGraphicAssetsHandlers;
		private readonly Dictionary<string, Action<string>> _customTextsAssetsHandlers;

		public ButtonNode _iconBtn;
		public ContainerNode _lobbyIconContainer;
		public BitmapTextNode _featureNameTxt;
		public ContainerNode _timerContainer;
		public BitmapTextNode _txtTimer;

		public event Action Clicked = delegate { };

		public DoorsGameIconView(ContainerNode rootNode, IHierarchicContentManager contentManager, IPluralTextResolver textResolver)
			: base(rootNode, contentManager)
		{
			_iconBtn.Clicked += () => Clicked();

			_customTextsAssetsHandlers = new Dictionary<string, Action<string>>
			{
				{ DoorsGameDynamicAssetsComposer.FeatureNameAssetName, text => _featureNameTxt.ChangeText(text) }
			};
			_customGraphicAssetsHandlers = new Dictionary<string, Action<Stream>>
			{
				{ DoorsGameDynamicAssetsComposer.LobbyIconAssetName, SetLobbyIcon }
			};

			DisableIcon();

			_pluralDayTextResolver = textResolver.InitFromArt(this, PluralDayTemplate);
		}

		public Dictionary<string, Action<Stream>> CustomGraphicAssetsHandlers => _customGraphicAssetsHandlers;

		public Dictionary<string, Action<string>> CustomTextsAssetsHandlers => _customTextsAssetsHandlers;

		public void UpdateTimer(TimeSpan timeLeft)
		{
			if (timeLeft.Ticks < 0)
			{
				return;
			}
			_txtTimer.ChangeText(TimeFormatter.FormatTimeToEnd(timeLeft.Ticks, _pluralDayTextResolver));
		}

		public void ActivateIcon()
		{
			IconBtn_Up();
			_iconBtn.Disabled = false;
			_timerContainer.Visible = true;
		}

		private void DisableIcon()
		{
			IconBtn_Disable();
			_iconBtn.Disabled = true;
			_timerContainer.Visible = false;
		}

		private void SetLobbyIcon(Stream imageStream)
		{
			imageStream.AddCustomImage(_lobbyIconContainer, ComponentRemoveMode.RemoveAll);
		}

		protected override void InitializeComponents()
		{
			_iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
			_lobbyIconContainer = _iconBtn.FindById<ContainerNode>("lobbyIconContainer");
			_featureNameTxt = _iconBtn.FindById<BitmapTextNode>("featureNameTxt");
			_timerContainer = _iconBtn.FindById<ContainerNode>("timerContainer");
			_txtTimer = _timerContainer.FindById<BitmapTextNode>("txtTimer");

			base.InitializeComponents();
		}

		#region StateMachine Posters

		public void IconBtn_Up()
		{
			_iconBtn.PostStateMachineEvent("up");
		}

		public void IconBtn_Disable()
		{
			_iconBtn.PostStateMachineEvent("disable");
		}

		#endregion
	}
}
