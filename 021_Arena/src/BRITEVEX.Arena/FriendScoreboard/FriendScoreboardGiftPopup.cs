/*
 * Turns clicks on the three send buttons into public events, and fills the send-card layout from
 * state values supplied by the caller. AsSendSlotoCards switches the window to that layout, then
 * maps each state to one button event and writes the mystery-gift count, description and promotion
 * texts. Enum values without a case make the update throw ArgumentOutOfRangeException.
 */
using System;

using Evtero.Components;
using Evtero.Content;
using Evtero.Events;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Arena.FriendScoreboard
{
	using TextResources = BRITEVEX.TextResources.AppResources;

	[global::SYDENOR.Common.UI.SceneResource("Popups/GiftsFriends/sceneSendCollectGiftsScoreboard@.object", global::SYDENOR.Common.UI.ScreenConstructor.Custom, global::ContentSystem.Scenes.SceneVersion.Version_1)]
	public partial class FriendScoreboardGiftPopup: global::SYDENOR.Common.UI.PopupV3<global::Evtero.Unit>
	{
		/// <summary>
		/// Each event starts with an empty handler, so raising it without subscribers does not
		/// throw NullReferenceException.
		/// </summary>
		public event Action SendCoinsClicked = () => {};
		public event Action SendMysteryGiftClicked = () => {};
		public event Action SendSlotoCardsClicked = () => {};
		/// <summary>
		/// The subscriptions need the button fields to be assigned before this body runs.
		/// </summary>
		public FriendScoreboardGiftPopup(ContainerNode rootNode, IHierarchicContentManager contentManager): base(rootNode, contentManager)
		{
			_sendSlotoCardsBtn.Clicked += OnSendSlotoCardsClicked;
			_sendCoinsMGBtn.Clicked += OnSendCoinsClicked;
			_sendMysteryGiftBtn.Clicked += OnSendMysteryGiftClicked;

			HandleCloseButton(_closeBtn);
		}

		private void OnSendSlotoCardsClicked()
		{
			SendSlotoCardsClicked();
		}

		private void OnSendMysteryGiftClicked()
		{
			SendMysteryGiftClicked();
		}

		private void OnSendCoinsClicked()
		{
			SendCoinsClicked();
		}

		/// <summary>
		/// The layout event is sent first, and then the three buttons are updated one after
		/// another.
		/// </summary>
		public void AsSendSlotoCards(
				SendCoinsState sendCoinsState,
				SendMysteryGiftInfo sendMysteryGiftInfo,
				SendSlotoCardsState sendSlotoCardsState)
		{
			WindowFrame_ShowSendSlotoCards();

			UpdateCoinsButtonn(sendCoinsState);
			UpdateMysteryGift(sendMysteryGiftInfo);
			UpdateSlotoCardsButton(sendSlotoCardsState);
		}

		/// <summary>
		/// Maps each state to one button event. For example, MaxedOut sends maxedOut.
		/// </summary>
		private void UpdateSlotoCardsButton(SendSlotoCardsState sendSlotoCardsState)
		{
			switch (sendSlotoCardsState)
			{
				case SendSlotoCardsState.CanSend:
					SendSlotoCardsBtn_Up();
					break;
				case SendSlotoCardsState.NoDuplicate:
					SendSlotoCardsBtn_NoDuplicate();
					break;
				case SendSlotoCardsState.Unavailable:
					SendSlotoCardsBtn_Unavailable();
					break;
				case SendSlotoCardsState.MaxedOut:
					SendSlotoCardsBtn_MaxedOut();
					break;
				case SendSlotoCardsState.AlreadySent:
					SendSlotoCardsBtn_Sent();
					break;
				default:
					throw new ArgumentOutOfRangeException("sendSlotoCardsState", sendSlotoCardsState, null);
			}
		}

		private void UpdateCoinsButtonn(SendCoinsState sendCoinsState)
		{
			switch (sendCoinsState)
			{
				case SendCoinsState.CanSend:
					SendCoinsMGBtn_Up();
					break;
				case SendCoinsState.AlreadySent:
					SendCoinsMGBtn_Sent();
					break;
				default:
					throw new ArgumentOutOfRangeException("sendCoinsState", sendCoinsState, null);
			}
		}

		/// <summary>
		/// With CountAvailable, Sent=2 and Total=5, the count text is formatted with 2 and 5 as
		/// arguments 0 and 1, and the description is formatted with 5. Without CountAvailable, a
		/// fixed text is shown and the description is hidden.
		/// </summary>
		private void UpdateMysteryGift(SendMysteryGiftInfo sendMysteryGiftInfo)
		{
			if (sendMysteryGiftInfo.CountAvailable)
			{
				_mysteryGiftCount.TextLineRenderer.Text =
						string.Format(
								TextResources.FriendScoreboardGiftPopup_XOutOfY,
								sendMysteryGiftInfo.Sent,
								sendMysteryGiftInfo.Total);
				_mysteryGiftDescription.Hidden = false;
				_mysteryGiftDescription.TextBlockRenderer.Text = string.Format(
						TextResources.Popup_line_MysteryGiftDescription,
						sendMysteryGiftInfo.Total);
			}
			else
			{
				_mysteryGiftCount.TextLineRenderer.Text = TextResources.FriendScoreboardGiftPopup_CountNotAvailable;
				_mysteryGiftDescription.Hidden = true;
			}

			switch (sendMysteryGiftInfo.State)
			{
				case SendMysteryGiftState.CanSend:
					SendMysteryGiftBtn_Up();
					break;
				case SendMysteryGiftState.Unavailable:
					SendMysteryGiftBtn_Unavailable();
					break;
				case SendMysteryGiftState.AlreadySent:
					SendMysteryGiftBtn_Sent();
					break;
				case SendMysteryGiftState.MaxedOut:
					SendMysteryGiftBtn_MaxedOut();
					break;
				default:
					throw new ArgumentOutOfRangeException("sendMysteryGiftInfo", sendMysteryGiftInfo, null);
			}

			// The multiplier's tooltipText serves as the format string, and its multiplier value
			// is argument 0.
			if (sendMysteryGiftInfo.Multiplier != null)
			{
				MysteryGiftPromotionSlotoCards_Show();
				_promotionText.TextBlockRenderer.Text = string.Format(
						sendMysteryGiftInfo.Multiplier.tooltipText,
						sendMysteryGiftInfo.Multiplier.multiplier);
			}
			else
			{
				MysteryGiftPromotionSlotoCards_Hide();
			}
		}
	}
}
