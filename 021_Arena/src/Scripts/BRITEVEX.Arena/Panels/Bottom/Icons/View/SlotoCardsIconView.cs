/*
 * Wraps the SlotoCards bottom-bar icon scene. InitializeComponents looks up the named scene nodes,
 * and the public methods drive them by posting state-machine events or by setting Hidden, Disabled
 * and text directly. The constructor adds two web image nodes to the locked and enabled icon
 * placeholders, so their URLs can be set later and shown through the dynamic icon states. Clicks
 * on the icon button are re-raised as SlotoCardsIconClicked, and the plural day texts of the timer
 * art are exposed as strings.
 */
using System;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.Arena.Panels.Bottom.Icons.NewBadge;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
	[SceneResource("BottomBar/Icons/sceneSlotoCardsIcon.object", ScreenConstructor.Default, SceneVersion.V3)]
	public class SlotoCardsIconView : UIControlV3, INewBadge
	{
		/// <summary>
		/// Starts with an empty handler, so the button callback can raise it with no null check
		/// even when nobody has subscribed.
		/// </summary>
		public event Action SlotoCardsIconClicked = () => { };

		public ButtonNode _iconBtn;

		public ControlNode _newBannerIndication;

		public WidgetNode _slotoCardsTooltip;

		public ControlNode _aceMiniGameIndication;

		public ControlNode _heroesIndication;

		public ControlNode _timerContainer;

		public BitmapTextNode _txtSlotocards;

		public ControlNode _slotoCardsIcon;

		public ControlNode _slotoCardsIconDis;

		public MultilineBitmapTextNode _txtLevelSlotoDCards;

		public BitmapTextNode _smallIndicationTxt;

		public BitmapTextNode _txtTimer;

		public ContainerNode _texts;

		public BitmapTextNode _plural_day_zero;

		public BitmapTextNode _plural_day_one;

		public BitmapTextNode _plural_day_two;

		public BitmapTextNode _plural_day_few;

		public BitmapTextNode _plural_day_many;

		public BitmapTextNode _plural_day_other;

		/// <summary>
		/// Two nodes share the id slotoCardsIconPlaceholder, one under the enabled icon and one
		/// under the disabled icon, so each field name joins the parent's name to the id to keep
		/// them apart.
		/// </summary>
		public ContainerNode _slotoCardsIconslotoCardsIconPlaceholder;

		public ContainerNode _slotoCardsIconDisslotoCardsIconPlaceholder;

		public ContainerNode TimerContainer
		{
			get
			{
				return _timerContainer;
			}
		}

		/// <summary>
		/// Created once in the constructor and kept for the life of the view; afterwards only their
		/// Url changes.
		/// </summary>
		private readonly WebImageNode _lockedIconNode;
		private readonly WebImageNode _enabledIconNode;

		/// <summary>
		/// The body subscribes to _iconBtn and adds children to both placeholders, so those fields
		/// must already be set by InitializeComponents when the base constructor returns, or these
		/// lines throw a null reference.
		/// </summary>
		public SlotoCardsIconView(ContainerNode rootNode, IHierarchicContentManager contentManager, WebImageLoader webImageLoader) : base(rootNode, contentManager)
		{
			_iconBtn.Clicked += () => SlotoCardsIconClicked();

			// The locked image goes under the disabled icon's placeholder and the enabled image
			// under the enabled icon's placeholder.
			_lockedIconNode = new WebImageNode(Game, webImageLoader, true);
			_slotoCardsIconDisslotoCardsIconPlaceholder.AddChild(_lockedIconNode);

			_enabledIconNode = new WebImageNode(Game, webImageLoader, true);
			_slotoCardsIconslotoCardsIconPlaceholder.AddChild(_enabledIconNode);
		}

		/// <summary>
		/// Clears Disabled before posting up, so the button takes clicks and is drawn in its normal
		/// state. The ace indication hidden by DisableButton is not shown again here.
		/// </summary>
		public void EnableButton()
		{
			_iconBtn.Disabled = false;

			IconBtn_Up();
		}

		/// <summary>
		/// Hides the ace indication as part of disabling, so a disabled icon never keeps that
		/// marker. If it is still wanted, ShowAceIndication must be called again after
		/// EnableButton.
		/// </summary>
		public void DisableButton()
		{
			_iconBtn.Disabled = true;

			HideAceIndication();
			IconBtn_Disable();
		}

		public void ShowTimer()
		{
			TimerContainer_ShowTimer();
		}

		/// <summary>
		/// Only stores the address. ShowDynamicIconLocked is the call that posts the dynamic state
		/// on the disabled icon.
		/// </summary>
		public void SetLockedIconUrl(string url)
		{
			_lockedIconNode.Url = url;
		}

		public void SetEnabledIconUrl(string url)
		{
			_enabledIconNode.Url = url;
		}

		public void ShowDynamicIconLocked()
		{
			SlotoCardsIconDis_Dynamic();
		}

		public void ShowDynamicIconEnabled()
		{
			SlotoCardsIcon_Dynamic();
		}

		public void HideTimer()
		{
			TimerContainer_HideTimer();
		}

		/// <summary>
		/// Sets the string as given, with no formatting. Callers build it, for example from the
		/// PluralDay*Text strings below.
		/// </summary>
		public void SetTimerValue(string value)
		{
			_txtTimer.TextRenderer.Text = value;
		}

		/// <summary>
		/// Toggles Hidden directly, unlike the other badges here, which change through state
		/// events.
		/// </summary>
		public void ShowAceIndication()
		{
			_aceMiniGameIndication.Hidden = false;
		}

		public void HideAceIndication()
		{
			_aceMiniGameIndication.Hidden = true;
		}

		public void ShowNewBadge()
		{
			NewBannerIndication_Show();
		}

		/// <summary>
		/// Hiding posts the default state; the node has no separate hide event here.
		/// </summary>
		public void HideNewBadge()
		{
			NewBannerIndication_Default();
		}

		public void ShowCountBadge()
		{
			HeroesIndication_ShowHeroesIndication();
		}

		public void HideCountBadge()
		{
			HeroesIndication_HideHeroesIndication();
		}

		/// <summary>
		/// Replaces only the text, so a count of 3 shows as 3. Visibility is controlled separately
		/// by ShowCountBadge and HideCountBadge.
		/// </summary>
		public void UpdateCountOnBadge(int count)
		{
			_smallIndicationTxt.TextRenderer.Text = count.ToString();
		}

		/// <summary>
		/// Each method from here posts one fixed event name to one node. The name must match an
		/// event defined for that node in the scene.
		/// </summary>
		public void IconBtn_Up()
		{
			_iconBtn.PostStateMachineEvent("up");
		}

		public void IconBtn_UpLock()
		{
			_iconBtn.PostStateMachineEvent("upLock");
		}

		public void IconBtn_Disable()
		{
			_iconBtn.PostStateMachineEvent("disable");
		}

		public void SlotoCardsIcon_Default()
		{
			_slotoCardsIcon.PostStateMachineEvent("default");
		}

		public void SlotoCardsIcon_Dynamic()
		{
			_slotoCardsIcon.PostStateMachineEvent("dynamic");
		}

		public void SlotoCardsIconDis_Default()
		{
			_slotoCardsIconDis.PostStateMachineEvent("default");
		}

		public void SlotoCardsIconDis_Dynamic()
		{
			_slotoCardsIconDis.PostStateMachineEvent("dynamic");
		}

		public void NewBannerIndication_Default()
		{
			_newBannerIndication.PostStateMachineEvent("default");
		}

		public void NewBannerIndication_Show()
		{
			_newBannerIndication.PostStateMachineEvent("show");
		}

		public void SlotoCardsTooltip_Default()
		{
			_slotoCardsTooltip.PostStateMachineEvent("default");
		}

		public void SlotoCardsTooltip_Left()
		{
			_slotoCardsTooltip.PostStateMachineEvent("left");
		}

		public void SlotoCardsTooltip_Central()
		{
			_slotoCardsTooltip.PostStateMachineEvent("central");
		}

		public void SlotoCardsTooltip_Right()
		{
			_slotoCardsTooltip.PostStateMachineEvent("right");
		}

		public void HeroesIndication_HideHeroesIndication()
		{
			_heroesIndication.PostStateMachineEvent("HideHeroesIndication");
		}

		public void HeroesIndication_ShowHeroesIndication()
		{
			_heroesIndication.PostStateMachineEvent("ShowHeroesIndication");
		}

		public void TimerContainer_HideTimer()
		{
			_timerContainer.PostStateMachineEvent("HideTimer");
		}

		public void TimerContainer_ShowTimer()
		{
			_timerContainer.PostStateMachineEvent("ShowTimer");
		}

		/// <summary>
		/// Parents are found before the nodes searched under them, for example _iconBtn before
		/// txtSlotocards and _texts before the plural_day nodes, because each FindById call runs on
		/// its parent. The base call comes last, after every field is set.
		/// </summary>
		protected override void InitializeComponents()
		{
			_iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
			_newBannerIndication = _sceneObject.FindById<ControlNode>("NewBannerIndication");
			_slotoCardsTooltip = _sceneObject.FindById<WidgetNode>("SlotoCardsTooltip");
			_aceMiniGameIndication = _sceneObject.FindById<ControlNode>("AceMiniGameIndication");
			_heroesIndication = _sceneObject.FindById<ControlNode>("HeroesIndication");
			_timerContainer = _sceneObject.FindById<ControlNode>("timerContainer");
			_txtSlotocards = _iconBtn.FindById<BitmapTextNode>("txtSlotocards");
			_slotoCardsIcon = _iconBtn.FindById<ControlNode>("slotoCardsIcon");
			_slotoCardsIconDis = _iconBtn.FindById<ControlNode>("slotoCardsIconDis");
			_txtLevelSlotoDCards = _slotoCardsTooltip.FindById<MultilineBitmapTextNode>("txtLevelSlotoDCards");
			_smallIndicationTxt = _heroesIndication.FindById<BitmapTextNode>("SmallIndicationTxt");
			_txtTimer = _timerContainer.FindById<BitmapTextNode>("txtTimer");
			_texts = _timerContainer.FindById<ContainerNode>("texts");
			_plural_day_zero = _texts.FindById<BitmapTextNode>("plural_day_zero");
			_plural_day_one = _texts.FindById<BitmapTextNode>("plural_day_one");
			_plural_day_two = _texts.FindById<BitmapTextNode>("plural_day_two");
			_plural_day_few = _texts.FindById<BitmapTextNode>("plural_day_few");
			_plural_day_many = _texts.FindById<BitmapTextNode>("plural_day_many");
			_plural_day_other = _texts.FindById<BitmapTextNode>("plural_day_other");
			_slotoCardsIconslotoCardsIconPlaceholder = _slotoCardsIcon.FindById<ContainerNode>("slotoCardsIconPlaceholder");
			_slotoCardsIconDisslotoCardsIconPlaceholder = _slotoCardsIconDis.FindById<ContainerNode>("slotoCardsIconPlaceholder");
			base.InitializeComponents();
		}

		/// <summary>
		/// Each property returns the text shown by one plural_day node of the timer art.
		/// </summary>
		public string PluralDayZeroText { get { return _plural_day_zero.GetVisualText(); } }

		public string PluralDayOneText { get { return _plural_day_one.GetVisualText(); } }

		public string PluralDayTwoText { get { return _plural_day_two.GetVisualText(); } }

		public string PluralDayFewText { get { return _plural_day_few.GetVisualText(); } }

		public string PluralDayManyText { get { return _plural_day_many.GetVisualText(); } }

		public string PluralDayOtherText { get { return _plural_day_other.GetVisualText(); } }
	}
}
