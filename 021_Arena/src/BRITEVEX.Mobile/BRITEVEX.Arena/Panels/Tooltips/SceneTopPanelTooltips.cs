/*
 * Shows, fills and hides the top-panel tooltips, which live in three containers: piggy, level/XP
 * and rewards. Each tooltip is driven by posting named events to the containers' state machines.
 * Every Show method posts a state, writes its labels and calls AddTouchHook, which arms the
 * auto-hide timer and registers nodes with the shared TouchHook. When that hook is canceled (by
 * timer expiry, a share click or an outside caller), HideAllTooltips runs. SetTouchHook must be
 * called for timeouts and share clicks to close anything, because hiding reaches the containers
 * only through the hook's Canceled event. A pressed share button defers the hiding of its own
 * tooltip until the finger is released.
 */
namespace BRITEVEX.Arena.Panels.Tooltips
{
	using System;
	using System.Collections.Generic;

	using Core.Utils;

	using Evtero;
	using Evtero.Content;
	using Evtero.Events;
	using Evtero.Ext;
	using Evtero.Ext.Utils;
	using Evtero.Interfaces;
	using Evtero.Renderers;
	using Evtero.Scene.V3;
	using Evtero.Scene.V3.StringStateMachine;
	using Evtero.Scene.V3.Widgets;

	using SYDENOR.Common;
	using SYDENOR.Common.UI;
	using SYDENOR.Common.Utils;

	using BRITEVEX.Boosters.API.Model.Boosters;
	using BRITEVEX.CommonViews.Items;
	using BRITEVEX.PiggyBank.API.Events;
	using BRITEVEX.TextResources;

	[SceneResource("StatusBar/Tooltips/sceneTopPanelTooltips@.object")]
	public class FaceliftTopPanelTooltips : UIControlV3
	{
		/// <summary>
		/// One-shot timer that is re-armed on every show. When it expires it cancels the touch
		/// hook, and the hook's Canceled handler does the actual hiding.
		/// </summary>
		private readonly GameTimer _autoHideTimer;

		/// <summary>
		/// Share button currently pressed and not yet released, or null. HideTooltip skips the
		/// container whose share button matches it, so a tooltip never vanishes under the user's
		/// finger.
		/// </summary>
		private ButtonNode _heldButton;
		/// <summary>
		/// Set when a hide was requested, and cleared by each new show. If it is still set when a
		/// held share button is released, the deferred HideAllTooltips call runs.
		/// </summary>
		private bool _hideTooltipOnUpEvent = false;
		private TouchHook _touchHook;
		/// <summary>
		/// Marks the quick-buy tooltip as open, so that closing it raises PiggyQuickBuyCanceled
		/// exactly once, and never after a buy click.
		/// </summary>
		private bool _isPiggyQuickBuyShowing = false;

		/// <summary>
		/// The events start with empty delegates, so they can be raised directly with no null check
		/// even when nothing is subscribed.
		/// </summary>
		public event Action ShareXpClicked = () => { };
		public event Action ShareRewardsClicked = () => { };
		public event Action PiggyQuickBuyClicked = () => { };
		public event Action PiggyQuickBuyCanceled = () => { };

		/// <summary>
		/// The share-button and break-button fields are dereferenced here, so they must already be
		/// populated when the base constructor returns. Each share button routes its raw touches to
		/// HandleShareTouchEvent and its click to ShareClickHandler with its own public event.
		/// </summary>
		public FaceliftTopPanelTooltips(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
		{
			_levelXpTooltipsContainerShareItBtn.TouchEvent += (w, e) => this.HandleShareTouchEvent(e, this._levelXpTooltipsContainerShareItBtn);
			_rewardsTooltipsContainerShareItBtn.TouchEvent += (w, e) => this.HandleShareTouchEvent(e, this._rewardsTooltipsContainerShareItBtn);
			_levelXpTooltipsContainerShareItBtn.Clicked += () => ShareClickHandler(this.ShareXpClicked);
			_rewardsTooltipsContainerShareItBtn.Clicked += () => ShareClickHandler(this.ShareRewardsClicked);
			_breakForBtn.Clicked += this.OnPiggyQuickBuyClicked;

			// The timer is created stopped and only starts through AddTouchHook. The 20000 here
			// matches AddTouchHook's default delay.
			_autoHideTimer = new GameTimer(20000, GameTimer.TimerMode.Once);
			_autoHideTimer.Stop();
			_autoHideTimer.Elapsed += this.AutoHideTimerElapsed;
		}

		/// <summary>
		/// Every show path ends here. With a node, that node is added cumulatively to the hook;
		/// with none, an empty array is passed. Clearing _hideTooltipOnUpEvent stops a hide left
		/// pending from an earlier tooltip from closing the new one on the next release. ResetTo
		/// then Start restarts the countdown, so showing another tooltip extends the timeout rather
		/// than adding a second one.
		/// </summary>
		private void AddTouchHook(AbstractNode sceneObjects = null, float autoCloseDelay = 20000)
		{
			_touchHook?.AddCumulative(sceneObjects == null ? Array<AbstractNode>.Empty : new[] { sceneObjects });
			_hideTooltipOnUpEvent = false;
			_autoHideTimer.ResetTo(autoCloseDelay);
			_autoHideTimer.Start();
		}
		
		/// <summary>
		/// Only press (TouchEvent) and release (UpEvent) are accepted; other event kinds pass
		/// through untouched. A press records the held button. A release clears it and, if a hide
		/// arrived while it was held, runs the deferred HideAllTooltips.
		/// </summary>
		private void HandleShareTouchEvent(AbstractTouchEvent e, ButtonNode targetButton)
		{
			if (e is TouchEvent)
			{
				_heldButton = targetButton;
				e.Accept();

				return;
			}

			if (e is UpEvent)
			{
				_heldButton = null;

				if (_hideTooltipOnUpEvent)
				{
					// _heldButton is already null at this point, so HideTooltip no longer exempts
					// either share container and both close.
					HideAllTooltips();
				}

				e.Accept();
			}
		}

		/// <summary>
		/// The subscriber runs first. Then the held button is cleared before Cancel, so the
		/// resulting HideAllTooltips (through Canceled) also closes the tooltip whose share button
		/// was just clicked.
		/// </summary>
		private void ShareClickHandler(Action handler)
		{
			handler();
			_heldButton = null;
			_touchHook?.Cancel();
		}

		/// <summary>
		/// Canceling raises Canceled, which hides everything. If no hook was set, expiry closes
		/// nothing.
		/// </summary>
		private void AutoHideTimerElapsed()
		{
			_touchHook?.Cancel();
			_autoHideTimer.Stop();
		}

		/// <summary>
		/// Replaces the hook the tooltips close through. The old hook is canceled while this
		/// control is still subscribed, so any open tooltips close before the switch. The argument
		/// must not be null, because it is subscribed to right away.
		/// </summary>
		public void SetTouchHook(TouchHook touchHook)
		{
			if (_touchHook != null)
			{
				_touchHook.Cancel();
				_touchHook.Canceled -= this.HideAllTooltips;
			}

			this._touchHook = touchHook;
			this._touchHook.Canceled += this.HideAllTooltips;
		}

		/// <summary>
		/// Called by the hook's Canceled event and by a share-button release. Each container hides
		/// through its own rule, so an XP or rewards tooltip whose share button is held stays open.
		/// </summary>
		private void HideAllTooltips()
		{
			HideXpTooltip();
			HideRewardsTooltips();
			HidePiggyTooltip();
		}

		/// <summary>
		/// Posting Hide happens unconditionally. The flag is cleared before PiggyQuickBuyCanceled
		/// is raised, so a handler that calls back in here cannot raise it a second time.
		/// </summary>
		public void HidePiggyTooltip()
		{
			this.PiggyTooltipsContainer_Hide();
			if (_isPiggyQuickBuyShowing)
			{
				_isPiggyQuickBuyShowing = false;
				PiggyQuickBuyCanceled();
			}
		}

		/// <summary>
		/// The state is posted before the labels are written. Example: Cost 4.99 becomes "$4.99",
		/// which is placed into the AppResources button format string. The break button is
		/// registered with the hook, and this tooltip's timeout is 5000 instead of the default
		/// 20000.
		/// </summary>
		public void ShowPiggyQuickBuyTooltip(PiggyTooltipData data)
		{
			_isPiggyQuickBuyShowing = true;
			this.PiggyTooltipsContainer_PiggyQuickBuyShow();

			this._coinsTxt.TextLineRenderer.Text = data.Amount.ToCommaSeparatedString();
			
			var costString = $"${data.Cost}";
			this._btnTxt.TextLineRenderer.Text = string.Format(AppResources.PiggyQuickBuyButtonText, costString);

			this.AddTouchHook(this._breakForBtn, 5000);
		}
		
		/// <summary>
		/// The flag is cleared first, so the HidePiggyTooltip call that follows raises
		/// PiggyQuickBuyClicked but not PiggyQuickBuyCanceled.
		/// </summary>
		private void OnPiggyQuickBuyClicked()
		{
			_isPiggyQuickBuyShowing = false;
			PiggyQuickBuyClicked();
			this.HidePiggyTooltip();
		}

		public void ShowLevelBlastTooltip(bool withSharing, string multiplier, int level)
		{
			ShowLevelBlastTooltip(withSharing, multiplier, level.ToString());
		}

		/// <summary>
		/// The share variant also registers the XP container's share button with the hook. The text
		/// comes from the template node's visual text, with {0} set to the multiplier and {1} to
		/// the level.
		/// </summary>
		public void ShowLevelBlastTooltip(bool withSharing, string multiplier, string level)
		{
			if (withSharing)
			{
				this.LevelXpTooltipsContainer_LevelBlastShareShow();
				AddTouchHook(this._levelXpTooltipsContainerShareItBtn);
			}
			else
			{
				this.LevelXpTooltipsContainer_LevelBlastShow();
				AddTouchHook();
			}

			this._levelBlastInfoTxt.TextBlockRenderer.Text = string.Format(_levelBlastInfoTxt_template.GetVisualText(), multiplier, level);
		}

		/// <summary>
		/// The even flag picks which template node supplies the format string, and {0} is the
		/// multiplier.
		/// </summary>
		public void ShowDoubleBoomTooltip(string multiplier, bool isEven)
		{
			this.LevelXpTooltipsContainer_DoubleBoomShow();
			this._doubleBoomInfoTxt.TextBlockRenderer.Text = string.Format((isEven) ? _doubleBoomInfoTxt_even.GetVisualText() : _doubleBoomInfoTxt_odd.GetVisualText(), multiplier);
			this.AddTouchHook();
		}

		/// <summary>
		/// The share and non-share states use separate labels, so both are filled with the same
		/// percent and whichever state is showing displays it.
		/// </summary>
		public void ShowVipXpTooltip(bool withSharing, int additionalPercent)
		{
			if (withSharing)
			{
				this.LevelXpTooltipsContainer_VipXpShareShow();
				AddTouchHook(this._levelXpTooltipsContainerShareItBtn);
			}
			else
			{
				this.LevelXpTooltipsContainer_VipXpShow();
				AddTouchHook();
			}

			this._vipXpInfoTxt.TextRenderer.Text = this._vipXpShareInfoTxt.TextRenderer.Text = additionalPercent.ToString();
		}

		/// <summary>
		/// The share state fills only its own info label. The plain state shares the DoubleXp title
		/// and info nodes with ShowSlotoClubMultiplyXpTooltip, so the title is rewritten here every
		/// time.
		/// </summary>
		public void ShowMultiplyXpTooltip(bool withSharing, double multiplier)
		{
			this.InitMultiplyXpTooltip(withSharing);

			if (withSharing)
			{
				this._doubleXpShareInfoTxt.TextBlockRenderer.Text = multiplier.ToCommaSeparatedStringWithFractional();
			}
			else
			{
				this._doubleXpTitleTxt.TextRenderer.Text = this._doubleXpTitleTxt_multiplyXp.GetVisualText();
				this._doubleXpInfoTxt.TextBlockRenderer.Text = string.Format(_doubleXpInfoTxt_multiplyXp.GetVisualText(), multiplier.ToCommaSeparatedStringWithFractional());
			}
		}

		/// <summary>
		/// Always uses the plain state. The title and the info format string come from this
		/// variant's template nodes, with {0} set to the integer percentage.
		/// </summary>
		public void ShowSlotoClubMultiplyXpTooltip(int percentage)
		{
			this.InitMultiplyXpTooltip(false);
			this._doubleXpTitleTxt.TextRenderer.Text = this._doubleXpTitleTxt_slotoClubMultiplyXp.GetVisualText();
			this._doubleXpInfoTxt.TextBlockRenderer.Text = string.Format(_doubleXpInfoTxt_slotoClubMultiplyXp.GetVisualText(), percentage);
		}

		/// <summary>
		/// Posts the DoubleXp state (share or plain) and arms the hook. The share variant also
		/// registers the XP share button.
		/// </summary>
		private void InitMultiplyXpTooltip(bool withSharing)
		{
			if (withSharing)
			{
				this.LevelXpTooltipsContainer_DoubleXpShareShow();
				AddTouchHook(this._levelXpTooltipsContainerShareItBtn);
			}
			else
			{
                this.LevelXpTooltipsContainer_DoubleXpShow();
				AddTouchHook();
			}
		}

		public void ShowXpTooltip()
		{
			this.LevelXpTooltipsContainer_ExplanatoryShow();
			AddTouchHook();
		}

		/// <summary>
		/// The percent goes into the AppResources format string as {0}.
		/// </summary>
		public void ShowXpInnerCircleTooltip(int additionalPercent)
		{
			this.LevelXpTooltipsContainer_LevelUpAndPRASInnerCircleShow();
			AddTouchHook();
			this._pRASTxt1.TextBlockRenderer.Text = string.Format(AppResources.Panel_top_Mulply_XP_VIP, additionalPercent);
		}		

		/// <summary>
		/// The first multiplier is the promo plus the booster's own multiplier. Example: a promo of
		/// 0.5 with Multiplier 2 gives 2.5, and the default promo of 0 shows the booster value
		/// alone. The template receives {0} first multiplier, {1} LastDigit and {2} second
		/// multiplier.
		/// </summary>
		public void ShowLevelBoomTooltip(LevelBoomBooster booster, double promoMultiplier = 0)
		{
			this.LevelXpTooltipsContainer_LevelBoomShow();
			string firstMultiplier   = (promoMultiplier + booster.Multiplier).ToCommaSeparatedStringWithFractional();
			string secondMultiplier = booster.SecondMultiplier.ToCommaSeparatedStringWithFractional();
			this._levelBoomShowInfoTxt.TextBlockRenderer.Text = string.Format(this._levelBoomShowInfoTxt_template.GetVisualText(), firstMultiplier, booster.LastDigit, secondMultiplier);
			this.AddTouchHook();
		}

		/// <summary>
		/// The LevelBoom line adds the promo to the booster multiplier, as ShowLevelBoomTooltip
		/// does. The DoubleBoom line picks the even or odd template and fills {0} with the
		/// preformatted doubleBoomValue.
		/// </summary>
		public void ShowLevelBoomWithDoubleBoom(LevelBoomBooster booster, double promoMultiplier, string doubleBoomValue, bool isEven)
		{
			this.LevelXpTooltipsContainer_LevelBoomAndDoubleBoomShow();
			string firstMultiplier  = (promoMultiplier + booster.Multiplier).ToCommaSeparatedStringWithFractional();
			string secondMultiplier = booster.SecondMultiplier.ToCommaSeparatedStringWithFractional();
			this._levelBoomAndDoubleBoomShowInfoTxt.TextBlockRenderer.Text = string.Format(_levelBoomAndDoubleBoomShowInfoTxt_template.GetVisualText(), firstMultiplier, booster.LastDigit, secondMultiplier);
			this._doubleBoomTxt.TextBlockRenderer.Text = string.Format((isEven) ? _doubleBoomTxt_even.GetVisualText() : _doubleBoomTxt_odd.GetVisualText(), doubleBoomValue);
			this.AddTouchHook();
		}
		
		/// <summary>
		/// The first multiplier here is booster.Multiplier with no promo term added. The combined
		/// promo figure arrives already formatted in mergedMultipliers and is written as is.
		/// </summary>
		public void ShowLevelBoomWithMultiplyXp(LevelBoomBooster booster, string mergedMultipliers)
		{
			this.LevelXpTooltipsContainer_LevelBoomAndDoubleXpShow();
			string firstMultiplier  = booster.Multiplier.ToCommaSeparatedStringWithFractional();
			string secondMultiplier = booster.SecondMultiplier.ToCommaSeparatedStringWithFractional();
			this._levelBoomAndDoubleXpShowInfoTxt.TextBlockRenderer.Text = string.Format(_levelBoomAndDoubleXpShowInfoTxt_template.GetVisualText(), firstMultiplier, booster.LastDigit, secondMultiplier);
			this._levelBoomAndDoubleXpShowUserPromoTxt.TextRenderer.Text = mergedMultipliers;
			this.AddTouchHook();
		}
		
		/// <summary>
		/// The booster line uses the same {0}/{1}/{2} template layout as the other LevelBoom
		/// variants. The promo line's template takes {0} multiplier and {1} level, and the level
		/// goes through Format's default int formatting.
		/// </summary>
		public void ShowLevelBoomWithLevelBlast(LevelBoomBooster booster, string multiplier, int level)
		{
			this.LevelXpTooltipsContainer_LevelBoomAndLevelBlastShow();
			string firstMultiplier  = booster.Multiplier.ToCommaSeparatedStringWithFractional();
			string secondMultiplier = booster.SecondMultiplier.ToCommaSeparatedStringWithFractional();
			this._levelBoomAndLevelBlastShowInfoTxt.TextBlockRenderer.Text = string.Format(_levelBoomAndLevelBlastShowInfoTxt_template.GetVisualText(), firstMultiplier, booster.LastDigit, secondMultiplier);
			this._levelBoomAndLevelBlastUserPromoTxt.TextBlockRenderer.Text = string.Format(_levelBoomAndLevelBlastUserPromoTxt_template.GetVisualText(), multiplier, level);
			this.AddTouchHook();
		}	

		/// <summary>
		/// The two reward amounts use whole-number comma formatting, while the multiplier keeps its
		/// fractional part and is prefixed with "x".
		/// </summary>
		public void ShowBoostMeLevelBoomTooltip(double boostedReward, double reward, double secondMultiplier)
		{
			this.LevelXpTooltipsContainer_BoostMeLevelBoomShow();
			this._nextLevelRewardTxt.TextLineRenderer.Text = boostedReward.ToCommaSeparatedString();
			this._titlePromoTxt.TextLineRenderer.Text = reward.ToCommaSeparatedString();
			this._boosterGiveYouMoreTitleTxt.TextLineRenderer.Text = "x" + secondMultiplier.ToCommaSeparatedStringWithFractional();
			this.AddTouchHook();
		}

		/// <summary>
		/// The share variant registers the rewards container's share button, not the XP one.
		/// </summary>
		public void ShowStatusBoostTooltip(bool withSharing)
		{
			if (withSharing)
			{
				this.RewardsTooltipsContainer_StatusBoostShareShow();
				AddTouchHook(this._rewardsTooltipsContainerShareItBtn);
			}
			else
			{
				this.RewardsTooltipsContainer_StatusBoostShow();
				AddTouchHook();
			}
		}

		public void ShowDoubleSpTooltip(bool withSharing)
		{
			if (withSharing)
			{
				this.RewardsTooltipsContainer_DoubleSpShareShow();
				AddTouchHook(this._rewardsTooltipsContainerShareItBtn);
			}
			else
			{
				this.RewardsTooltipsContainer_DoubleSpShow();
				AddTouchHook();
			}
		}

		/// <summary>
		/// Stops the auto-hide timer and marks a hide as pending. The container stays visible while
		/// its own share button is held.
		/// </summary>
		public void HideRewardsTooltips()
		{
			this.HideTooltip(this.RewardsTooltipsContainer_Hide, this._rewardsTooltipsContainerShareItBtn);
		}

		public void HideXpTooltip()
		{
			this.HideTooltip(this.LevelXpTooltipsContainer_Hide, this._levelXpTooltipsContainerShareItBtn);
		}
		
		/// <summary>
		/// Writes the labels whatever tooltip is showing. The XP string is formatted once and
		/// written to three nodes, so they always agree.
		/// </summary>
		public void UpdateXpInfo(string xpToNextLevel, string nextLevelReward)
		{
			var xp = xpToNextLevel.ToCommaSeparatedLine();

			this._nextLevelRewardTxt.TextLineRenderer.Text = nextLevelReward.ToCommaSeparatedLine();
			this._xpTxt.TextLineRenderer.Text = this._xp2Txt.TextLineRenderer.Text = xp;
			this._pRASTxt2.TextBlockRenderer.Text = xp;
		}

		/// <summary>
		/// The flag is set even when the hide is skipped, so the release in HandleShareTouchEvent
		/// can finish it. Stopping the timer prevents a later expiry from canceling the hook again
		/// for a tooltip already closing.
		/// </summary>
		private void HideTooltip(Action hideTooltipAction, ButtonNode tooltipShareButton)
		{
			_hideTooltipOnUpEvent = true;
			_autoHideTimer.Stop();
			if(this._heldButton != tooltipShareButton)
			{
				hideTooltipAction();
			}
		}

		/// <summary>
		/// The hook is unsubscribed before Cancel, so canceling during dispose does not run
		/// HideAllTooltips against a control being torn down. The timer is stopped first so it
		/// cannot fire into a disposed instance.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_autoHideTimer.Stop();

				if (_touchHook != null)
				{
					_touchHook.Canceled -= this.HideAllTooltips;
					_touchHook.Cancel();
					_touchHook.Remove();
					_touchHook = null;
				}

				_breakForBtn.Clicked -= OnPiggyQuickBuyClicked;
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The level label is written before the lock state is posted, so the text is already in
		/// place when the state shows it.
		/// </summary>
		public void ShowLockPiggyTooltip(string level)
		{
			this._levelTxt.TextRenderer.Text = level;
			this.PiggyTooltipsContainer_PiggyLockShow();
			this.AddTouchHook();
		}

		/// <summary>
		/// Each wrapper from here on posts one event name to a node's state machine. The names must
		/// match the states defined in the scene resource named in the class attribute.
		/// </summary>
		public void PiggyTooltipsContainer_Hide()
		{
			this._piggyTooltipsContainer.PostStateMachineEvent("Hide");
		}

		public void PiggyTooltipsContainer_PiggyQuickBuyShow()
		{
			this._piggyTooltipsContainer.PostStateMachineEvent("PiggyQuickBuyShow");
		}

		public void PiggyTooltipsContainer_PiggyLockShow()
		{
			this._piggyTooltipsContainer.PostStateMachineEvent("PiggyLockShow");
		}

		/// <summary>
		/// Posts "up" to the break button's own state machine, separate from its Clicked event.
		/// </summary>
		public void BreakForBtn_Up()
		{
			this._breakForBtn.PostStateMachineEvent("up");
		}

		public void LevelXpTooltipsContainer_Hide()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("Hide");
		}

		public void LevelXpTooltipsContainer_ExplanatoryShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("ExplanatoryShow");
		}

		public void LevelXpTooltipsContainer_DoubleXpShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("DoubleXpShow");
		}

		public void LevelXpTooltipsContainer_DoubleXpShareShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("DoubleXpShareShow");
		}

		public void LevelXpTooltipsContainer_LevelBlastShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("LevelBlastShow");
		}

		public void LevelXpTooltipsContainer_LevelBlastShareShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("LevelBlastShareShow");
		}

		public void LevelXpTooltipsContainer_DoubleBoomShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("DoubleBoomShow");
		}

		public void LevelXpTooltipsContainer_DoubleBoomShareShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("DoubleBoomShareShow");
		}

		public void LevelXpTooltipsContainer_VipXpShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("VipXpShow");
		}

		public void LevelXpTooltipsContainer_VipXpShareShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("VipXpShareShow");
		}

		public void LevelXpTooltipsContainer_LevelBoomShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("LevelBoomShow");
		}

		public void LevelXpTooltipsContainer_LevelBoomAndDoubleXpShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("LevelBoomAndDoubleXpShow");
		}

		public void LevelXpTooltipsContainer_LevelBoomAndDoubleBoomShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("LevelBoomAndDoubleBoomShow");
		}

		public void LevelXpTooltipsContainer_LevelBoomAndLevelBlastShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("LevelBoomAndLevelBlastShow");
		}

		public void LevelXpTooltipsContainer_BoostMeLevelBoomShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("BoostMeLevelBoomShow");
		}

		public void LevelXpTooltipsContainer_LevelUpAndPRASInnerCircleShow()
		{
			this._levelXpTooltipsContainer.PostStateMachineEvent("LevelUpAndPRASInnerCircleShow");
		}

		/// <summary>
		/// These "up" events reset a share button's visual state through its state machine. They do
		/// not go through HandleShareTouchEvent.
		/// </summary>
		public void LevelXpTooltipsContainerShareItBtn_Up()
		{
			this._levelXpTooltipsContainerShareItBtn.PostStateMachineEvent("up");
		}

		public void RewardsTooltipsContainer_Hide()
		{
			this._rewardsTooltipsContainer.PostStateMachineEvent("Hide");
		}

		public void RewardsTooltipsContainer_ExplanatoryWebShow()
		{
			this._rewardsTooltipsContainer.PostStateMachineEvent("ExplanatoryWebShow");
		}

		public void RewardsTooltipsContainer_DoubleSpShow()
		{
			this._rewardsTooltipsContainer.PostStateMachineEvent("DoubleSpShow");
		}

		public void RewardsTooltipsContainer_DoubleSpShareShow()
		{
			this._rewardsTooltipsContainer.PostStateMachineEvent("DoubleSpShareShow");
		}

		public void RewardsTooltipsContainer_StatusBoostShow()
		{
			this._rewardsTooltipsContainer.PostStateMachineEvent("StatusBoostShow");
		}

		public void RewardsTooltipsContainer_StatusBoostShareShow()
		{
			this._rewardsTooltipsContainer.PostStateMachineEvent("StatusBoostShareShow");
		}

		/// <summary>
		/// These select which status art the rewards container's status node shows. Each posts the
		/// named state directly and checks nothing.
		/// </summary>
		public void TrsStatus_Bronze()
		{
			this._trsStatus.PostStateMachineEvent("Bronze");
		}

		public void TrsStatus_Silver()
		{
			this._trsStatus.PostStateMachineEvent("Silver");
		}

		public void TrsStatus_Gold()
		{
			this._trsStatus.PostStateMachineEvent("Gold");
		}

		public void TrsStatus_Platinum()
		{
			this._trsStatus.PostStateMachineEvent("Platinum");
		}

		public void TrsStatus_Diamond()
		{
			this._trsStatus.PostStateMachineEvent("Diamond");
		}

		public void TrsStatus_RoyalDiamond()
		{
			this._trsStatus.PostStateMachineEvent("RoyalDiamond");
		}

		public void TrsStatus_BlackDiamond()
		{
			this._trsStatus.PostStateMachineEvent("BlackDiamond");
		}

		public void RewardsTooltipsContainerShareItBtn_Up()
		{
			this._rewardsTooltipsContainerShareItBtn.PostStateMachineEvent("up");
		}

		/// <summary>
		/// Lookups run top down: the three containers come first, then children under them, then
		/// nodes inside buttons. The order matters because each child search runs on a parent found
		/// earlier. The same id "ShareItBtn" resolves to different buttons under the XP and rewards
		/// containers, and again to each button's inner text node. All nodes are located before the
		/// base initialization runs.
		/// </summary>
		protected override void InitializeComponents()
		{
			this._piggyTooltipsContainer = this._sceneObject.FindById<ControlNode>("PiggyTooltipsContainer");
			this._levelXpTooltipsContainer = this._sceneObject.FindById<ControlNode>("LevelXpTooltipsContainer");
			this._levelXpTooltipsTouch = this._sceneObject.FindById<WidgetNode>("LevelXpTooltipsTouch");
			this._rewardsTooltipsContainer = this._sceneObject.FindById<ControlNode>("RewardsTooltipsContainer");
			this._coinsTxt = this._piggyTooltipsContainer.FindById<BitmapTextNode>("CoinsTxt");
			this._breakForBtn = this._piggyTooltipsContainer.FindById<ButtonNode>("BreakForBtn");
			this._levelTxt = this._piggyTooltipsContainer.FindById<MultilineBitmapTextNode>("LevelTxt");
			this._nextLevelRewardTxt = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("NextLevelRewardTxt");
			this._nextLevelRewardTitleTxt = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("NextLevelRewardTitleTxt");
			this._xp2Txt = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("Xp2Txt");
			this._xpTxt = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("XpTxt");
			this._doubleXpInfoTxt = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("DoubleXpInfoTxt");
			this._doubleXpInfoTxt_slotoClubMultiplyXp = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("doubleXpInfoTxt_slotoClubMultiplyXp");
			this._doubleXpInfoTxt_multiplyXp = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("doubleXpInfoTxt_multiplyXp");
			this._levelBlastInfoTxt_template = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("levelBlastInfoTxt_template");
			this._doubleBoomInfoTxt_odd = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("doubleBoomInfoTxt_odd");
			this._doubleBoomInfoTxt_even = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("doubleBoomInfoTxt_even");
			this._levelBoomShowInfoTxt_template = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("LevelBoomShowInfoTxt_template");
			this._levelBoomAndDoubleXpShowInfoTxt = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("LevelBoomAndDoubleXpShowInfoTxt");
			this._levelBoomAndDoubleBoomShowInfoTxt = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("LevelBoomAndDoubleBoomShowInfoTxt");
			this._levelBoomAndLevelBlastUserPromoTxt_template = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("levelBoomAndLevelBlastUserPromoTxt_template");
			this._doubleXpTitleTxt = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("DoubleXpTitleTxt");
			this._doubleXpTitleTxt_slotoClubMultiplyXp = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("doubleXpTitleTxt_slotoClubMultiplyXp");
			this._doubleXpTitleTxt_multiplyXp = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("doubleXpTitleTxt_multiplyXp");
			this._titlePromoTxt = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("TitlePromoTxt");
			this._doubleBoomTxt = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("DoubleBoomTxt");
			this._doubleXpShareInfoTxt = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("DoubleXpShareInfoTxt");
			this._todayOnlyTitleTxt = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("TodayOnlyTitleTxt");
			this._levelBlastInfoTxt = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("LevelBlastInfoTxt");
			this._doubleBoomInfoTxt = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("DoubleBoomInfoTxt");
			this._vipXpInfoTxt = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("VipXpInfoTxt");
			this._vipXpTitleTxt = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("VipXpTitleTxt");
			this._vipXpShareInfoTxt = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("VipXpShareInfoTxt");
			this._levelBoomShowInfoTxt = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("LevelBoomShowInfoTxt");
			this._levelBoomAndDoubleXpShowUserPromoTxt = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("LevelBoomAndDoubleXpShowUserPromoTxt");
			this._doubleBoomTxt_odd = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("doubleBoomTxt_odd");
			this._doubleBoomTxt_even = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("doubleBoomTxt_even");
			this._levelBoomAndLevelBlastUserPromoTxt = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("LevelBoomAndLevelBlastUserPromoTxt");
			this._boosterGiveYouMoreTitleTxt = this._levelXpTooltipsContainer.FindById<BitmapTextNode>("BoosterGiveYouMoreTitleTxt");
			this._levelBoomAndDoubleXpShowInfoTxt_template = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("levelBoomAndDoubleXpShowInfoTxt_template");
			this._levelBoomAndDoubleBoomShowInfoTxt_template = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("levelBoomAndDoubleBoomShowInfoTxt_template");
			this._levelBoomAndLevelBlastShowInfoTxt = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("LevelBoomAndLevelBlastShowInfoTxt");
			this._levelBoomAndLevelBlastShowInfoTxt_template = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("LevelBoomAndLevelBlastShowInfoTxt_template");
			this._pRASTxt2 = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("PRASTxt2");
			this._pRASTxt3 = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("PRASTxt3");
			this._pRASTxt1 = this._levelXpTooltipsContainer.FindById<MultilineBitmapTextNode>("PRASTxt1");
			this._trsStatus = this._rewardsTooltipsContainer.FindById<ControlNode>("TrsStatus");
			this._rewardStatusTxt = this._rewardsTooltipsContainer.FindById<BitmapTextNode>("RewardStatusTxt");
			this._userTxt = this._rewardsTooltipsContainer.FindById<BitmapTextNode>("UserTxt");
			this._infoTxt = this._rewardsTooltipsContainer.FindById<MultilineBitmapTextNode>("InfoTxt");
			this._titleTxt = this._rewardsTooltipsContainer.FindById<BitmapTextNode>("TitleTxt");
			this._infoTxt4 = this._rewardsTooltipsContainer.FindById<MultilineBitmapTextNode>("InfoTxt4");
			// FindAllById collects every XpRequiredTxt node in the XP container rather than the
			// first match only.
			this._levelXpTooltipsContainerXpRequiredTxt = this._levelXpTooltipsContainer.FindAllById<BitmapTextNode>("XpRequiredTxt");
			this._levelXpTooltipsContainerShareItBtn = this._levelXpTooltipsContainer.FindById<ButtonNode>("ShareItBtn");
			this._rewardsTooltipsContainerShareItBtn = this._rewardsTooltipsContainer.FindById<ButtonNode>("ShareItBtn");
			this._btnTxt = this._breakForBtn.FindById<BitmapTextNode>("BtnTxt");
			this._levelXpTooltipsContainerShareItBtnShareItBtn = this._levelXpTooltipsContainerShareItBtn.FindById<BitmapTextNode>("ShareItBtn");
			this._rewardsTooltipsContainerShareItBtnShareItBtn = this._rewardsTooltipsContainerShareItBtn.FindById<BitmapTextNode>("ShareItBtn");

			base.InitializeComponents();
		}

		/// <summary>
		/// Fields filled by InitializeComponents. Nodes named with _template, _odd, _even or a
		/// variant suffix are read through GetVisualText to provide format strings. The matching
		/// unsuffixed nodes receive the formatted result.
		/// </summary>
		public ControlNode _piggyTooltipsContainer;
		public ControlNode _levelXpTooltipsContainer;
		public WidgetNode _levelXpTooltipsTouch;
		public ControlNode _rewardsTooltipsContainer;
		public BitmapTextNode _coinsTxt;
		public ButtonNode _breakForBtn;
		public MultilineBitmapTextNode _levelTxt;
		public BitmapTextNode _nextLevelRewardTxt;
		public BitmapTextNode _nextLevelRewardTitleTxt;
		public BitmapTextNode _xp2Txt;
		public BitmapTextNode _xpTxt;
		public MultilineBitmapTextNode _doubleXpInfoTxt;
		public BitmapTextNode _doubleXpInfoTxt_slotoClubMultiplyXp;
		public MultilineBitmapTextNode _doubleXpInfoTxt_multiplyXp;
		public MultilineBitmapTextNode _levelBlastInfoTxt_template;
		public MultilineBitmapTextNode _doubleBoomInfoTxt_odd;
		public MultilineBitmapTextNode _doubleBoomInfoTxt_even;
		public MultilineBitmapTextNode _levelBoomShowInfoTxt_template;
		public MultilineBitmapTextNode _levelBoomAndDoubleXpShowInfoTxt;
		public MultilineBitmapTextNode _levelBoomAndDoubleBoomShowInfoTxt;
		public MultilineBitmapTextNode _levelBoomAndLevelBlastUserPromoTxt_template;
		public BitmapTextNode _doubleXpTitleTxt;
		public BitmapTextNode _doubleXpTitleTxt_slotoClubMultiplyXp;
		public BitmapTextNode _doubleXpTitleTxt_multiplyXp;
		public BitmapTextNode _titlePromoTxt;
		public MultilineBitmapTextNode _doubleBoomTxt;
		public MultilineBitmapTextNode _doubleXpShareInfoTxt;
		public BitmapTextNode _todayOnlyTitleTxt;
		public MultilineBitmapTextNode _levelBlastInfoTxt;
		public MultilineBitmapTextNode _doubleBoomInfoTxt;
		public BitmapTextNode _vipXpInfoTxt;
		public BitmapTextNode _vipXpTitleTxt;
		public BitmapTextNode _vipXpShareInfoTxt;
		public MultilineBitmapTextNode _levelBoomShowInfoTxt;
		public BitmapTextNode _levelBoomAndDoubleXpShowUserPromoTxt;
		public MultilineBitmapTextNode _doubleBoomTxt_odd;
		public MultilineBitmapTextNode _doubleBoomTxt_even;
		public MultilineBitmapTextNode _levelBoomAndLevelBlastUserPromoTxt;
		public BitmapTextNode _boosterGiveYouMoreTitleTxt;
		public MultilineBitmapTextNode _levelBoomAndDoubleXpShowInfoTxt_template;
		public MultilineBitmapTextNode _levelBoomAndDoubleBoomShowInfoTxt_template;
		public MultilineBitmapTextNode _levelBoomAndLevelBlastShowInfoTxt;
		public MultilineBitmapTextNode _levelBoomAndLevelBlastShowInfoTxt_template;
		public MultilineBitmapTextNode _pRASTxt2;
		public MultilineBitmapTextNode _pRASTxt3;
		public MultilineBitmapTextNode _pRASTxt1;
		public ControlNode _trsStatus;
		public BitmapTextNode _rewardStatusTxt;
		public BitmapTextNode _userTxt;
		public MultilineBitmapTextNode _infoTxt;
		public BitmapTextNode _titleTxt;
		public MultilineBitmapTextNode _infoTxt4;
		public IReadOnlyCollection<BitmapTextNode> _levelXpTooltipsContainerXpRequiredTxt;
		public ButtonNode _levelXpTooltipsContainerShareItBtn;
		public ButtonNode _rewardsTooltipsContainerShareItBtn;
		public BitmapTextNode _btnTxt;
		public BitmapTextNode _levelXpTooltipsContainerShareItBtnShareItBtn;
		public BitmapTextNode _rewardsTooltipsContainerShareItBtnShareItBtn;
	}
}
