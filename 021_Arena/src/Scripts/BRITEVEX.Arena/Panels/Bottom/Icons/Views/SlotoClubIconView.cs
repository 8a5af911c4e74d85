/*
 * Wraps the SlotoClub bottom-bar icon scene behind the club view and balance view interfaces.
 * InitializeComponents finds the button, the VIP marker, the progress bar and their child nodes.
 * The public methods either set node properties directly or post named events to the nodes' state
 * machines. Button clicks are re-raised as SlotoClubClicked, and the caller updates the points
 * text, the progress value and the progress background colour with separate calls.
 */
using System;
using System.Globalization;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.SlotoClub.UI.Interfaces;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
	[SceneResource("BottomBar/Icons/sceneSlotoClubIcon.object", ScreenConstructor.Default, SceneVersion.V3)]
	public class SlotoClubIconView : UIControlV3, ISlotoClubView, ISlotoClubBalanceView
	{
		public event Action SlotoClubClicked = () => { };

		public ButtonNode _iconBtn;

		public ControlNode _vipPrass;

		public BitmapTextNode _txtSlotoclub;

		public ControlNode _slotoclubIcon;

		public ProgressBarNode _progressBar;

		public ControlNode _slotoclubProgressTxtContainer;

		public ControlNode _coinParticles;

		public ControlNode _slotoclubCoinsTooltipSound;

		public ControlNode _slotoClubProgressBg;

		public ControlNode _highlight;

		public BitmapTextNode _clubPointsTxt;

		public ControlNode _particleInProgress;

		/// <summary>
		/// Returns the view itself as the node for the icon.
		/// </summary>
		public AbstractNode IconNode
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Relies on _iconBtn and _vipPrass already being set by InitializeComponents when the base
		/// constructor returns. The VIP marker starts hidden, and ShowVipIndication is the only
		/// method in this class that changes it.
		/// </summary>
		public SlotoClubIconView(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
		{
			_iconBtn.Clicked += () =>
			{
				SlotoClubClicked();
			};

			_vipPrass.Hidden = true;
		}

		public void ShowVipIndication()
		{
			_vipPrass.Hidden = false;
		}

		/// <summary>
		/// Sets Disabled together with the disabled event, so the button both stops taking clicks
		/// and looks disabled. ShowActiveState reverses both steps.
		/// </summary>
		public void ShowDisableState()
		{
			_iconBtn.Disabled = true;
			IconBtn_Disabled();
		}

		public void ShowActiveState()
		{
			_iconBtn.Disabled = false;
			IconBtn_Up();
		}

		/// <summary>
		/// Formats with the invariant culture, so the separators do not follow the device locale.
		/// Groups digits by thousands and rounds to a whole number: 1234567.6 shows as 1,234,568.
		/// </summary>
		public void SetSlotoClubBalance(double slotoClubBalanceValue)
		{
			_clubPointsTxt.TextLineRenderer.Text = slotoClubBalanceValue.ToString("#,0.", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Moves the progress bar rather than the points text, narrowing the double to float for
		/// the bar's Numeric value.
		/// </summary>
		public void UpdateSlotoClubBalance(double progressValue)
		{
			_progressBar.Numeric.Value = (float)progressValue;
		}

		public void ShowBonusModeProgress()
		{
			SlotoClubProgressBg_ShowYellow();
		}

		/// <summary>
		/// When fromBonusToInClub is true, the background plays ShowYellowToRed. Otherwise it posts
		/// ShowRed, the same as ShowRegularModeProgress.
		/// </summary>
		public void ShowInClubModeProgress(bool fromBonusToInClub)
		{
			if (fromBonusToInClub)
			{
				ShowFromBonusToInClubModeProgress();
				return;
			}

			ShowRegularModeProgress();
		}

		private void ShowFromBonusToInClubModeProgress()
		{
			SlotoClubProgressBg_ShowYellowToRed();
		}

		public void ShowRegularModeProgress()
		{
			SlotoClubProgressBg_ShowRed();
		}

		public void ShowInClubIcon()
		{
			SlotoclubIcon_ShowInClub();
		}

		public void ShowNotInClubIcon()
		{
			SlotoclubIcon_Default();
		}

		public void ShowTextAnim()
		{
			SlotoclubProgressTxtContainer_Jump();
		}

		public void ShowCoinsAnimation()
		{
			CoinParticles_ShowParticles();
		}

		/// <summary>
		/// Posts two events on two different nodes: the in-progress particles inside the background
		/// and the highlight on the progress bar.
		/// </summary>
		public void UpdateSlotoClubBalanceParticles()
		{
			ParticleInProgress_InProgress();
			Highlight_ShowHighlight();
		}

		/// <summary>
		/// The balance view's show and hide map onto the button's active and disabled states;
		/// nothing else in the balance display changes.
		/// </summary>
		public void ShowSlotoClubBalance()
		{
			ShowActiveState();
		}

		public void HideSlotoClubBalance()
		{
			ShowDisableState();
		}

		public void ShowHappinessParticless() { }

		public event Action SlotoClubProgressClicked;

		/// <summary>
		/// Each method from here posts one fixed event name to one node. The name must match an
		/// event defined for that node in the scene.
		/// </summary>
		public void IconBtn_Up()
		{
			_iconBtn.PostStateMachineEvent("up");
		}

		public void IconBtn_Disabled()
		{
			_iconBtn.PostStateMachineEvent("disabled");
		}

		public void SlotoclubIcon_Default()
		{
			_slotoclubIcon.PostStateMachineEvent("default");
		}

		public void SlotoclubIcon_ShowInClub()
		{
			_slotoclubIcon.PostStateMachineEvent("ShowInClub");
		}

		public void SlotoClubProgressBg_ShowRed()
		{
			_slotoClubProgressBg.PostStateMachineEvent("ShowRed");
		}

		public void SlotoClubProgressBg_ShowYellow()
		{
			_slotoClubProgressBg.PostStateMachineEvent("ShowYellow");
		}

		public void SlotoClubProgressBg_ShowYellowToRed()
		{
			_slotoClubProgressBg.PostStateMachineEvent("ShowYellowToRed");
		}

		public void ParticleInProgress_Default()
		{
			_particleInProgress.PostStateMachineEvent("default");
		}

		public void ParticleInProgress_InProgress()
		{
			_particleInProgress.PostStateMachineEvent("InProgress");
		}

		public void Highlight_Default()
		{
			_highlight.PostStateMachineEvent("default");
		}

		public void Highlight_ShowHighlight()
		{
			_highlight.PostStateMachineEvent("ShowHighlight");
		}

		public void SlotoclubProgressTxtContainer_Static()
		{
			_slotoclubProgressTxtContainer.PostStateMachineEvent("static");
		}

		public void SlotoclubProgressTxtContainer_Jump()
		{
			_slotoclubProgressTxtContainer.PostStateMachineEvent("jump");
		}

		public void CoinParticles_Default()
		{
			_coinParticles.PostStateMachineEvent("default");
		}

		public void CoinParticles_ShowParticles()
		{
			_coinParticles.PostStateMachineEvent("ShowParticles");
		}

		public void SlotoclubCoinsTooltipSound_Stop()
		{
			_slotoclubCoinsTooltipSound.PostStateMachineEvent("stop");
		}

		public void SlotoclubCoinsTooltipSound_Play()
		{
			_slotoclubCoinsTooltipSound.PostStateMachineEvent("play");
		}

		/// <summary>
		/// Child nodes are searched under their parents, so ProgressBar,
		/// SlotoclubProgressTxtContainer and SlotoClubProgressBg must be found before the nodes
		/// inside them. base.InitializeComponents runs last.
		/// </summary>
		protected override void InitializeComponents()
		{
			_iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
			_vipPrass = _sceneObject.FindById<ControlNode>("VipPrass");
			_txtSlotoclub = _iconBtn.FindById<BitmapTextNode>("txtSlotoclub");
			_slotoclubIcon = _iconBtn.FindById<ControlNode>("SlotoclubIcon");
			_progressBar = _iconBtn.FindById<ProgressBarNode>("ProgressBar");
			_slotoclubProgressTxtContainer = _iconBtn.FindById<ControlNode>("SlotoclubProgressTxtContainer");
			_coinParticles = _iconBtn.FindById<ControlNode>("CoinParticles");
			_slotoclubCoinsTooltipSound = _iconBtn.FindById<ControlNode>("SlotoclubCoinsTooltipSound");
			_slotoClubProgressBg = _progressBar.FindById<ControlNode>("SlotoClubProgressBg");
			_highlight = _progressBar.FindById<ControlNode>("Highlight");
			_clubPointsTxt = _slotoclubProgressTxtContainer.FindById<BitmapTextNode>("ClubPointsTxt");
			_particleInProgress = _slotoClubProgressBg.FindById<ControlNode>("ParticleInProgress");
			base.InitializeComponents();
		}
	}
}
