/*
 * Adds a "Lucy" promotional icon to a slot game and plays a special win sequence when that icon
 * lands. On initialization it finds the icon's pay-table id, moves the promo scene's icons and
 * sound into the running slot, places the icon on the first start reel and wraps the icon
 * enumerator. Each time the MakeRequest state is entered with a matching scatter response, it
 * saves three state-machine actions and swaps in wrappers. The wrappers fetch a minigame result,
 * block the panel at stop, and play a line blink, icon animation and sharing popup before idle;
 * each wrapper restores the saved originals. The fetched result is held in a shared field between
 * the request and the win sequence, and is cleared once it has been shown.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Scene;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using ReelsEngine.Lines;
using ReelsEngine.Slots.Components;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Tournamania.Model;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels
{
	internal class LucyOnReelsPromotionComponent : SlotComponentBase, IUIFactoryAware, IOverlayFactoryAware, ICommandFactoryAware
	{
		/// <summary>
		/// Matched case-insensitively against pay-table item names to find the promo icon's id.
		/// </summary>
		private const string LucyOnReelsPromotionIconName = "Scatter Pays Lucy Promotion";
		private const string PromotionIconObjectPath = "MachinePromotions/LucyOnReels/Icons";
		/// <summary>
		/// This value and the next must both match the response's ScatterType and PayingScatterType
		/// for the promotion to take over a spin.
		/// </summary>
		private const string PromotionScatterType = "PAYING";
		private const string PromotionPayingScatterType = "PAYING_WITHOUT_CHOOSE";
		private const string PromotionIconStaticTemplate = "icon_{0}_{1}";
		private const string PromotionIconAnimTemplate = "anim_{0}_{1}";
		private const string PromotionIconSizeTemplate = "size_{0}_{1}";
		/// <summary>
		/// Subtracted from the icon animation's duration to get the final delay, so 2000 becomes
		/// 1850 in the same units.
		/// </summary>
		private const float NoIconTwitchCorrectionTime = 150f;

		private readonly IconModelComponent _iconModelComponent;
		private readonly ResourceManager _resourceManager;
		private readonly MachinesEventAggregator _aggregator;
		private readonly ScatterMinigameRequestorComponent _requestor;
		private readonly UIFactory _uiFactory;
		private readonly GameSession _session;
		private readonly IOverlayFactory _loadingOverlayFactory;
		private readonly ICommandFactory _commandFactory;

		public ICommandFactory CommandFactory
		{
		    get
		    {
		        return this._commandFactory;
		    }
		}
		
		public IOverlayFactory OverlayFactory
		{
		    get
		    {
		        return this._loadingOverlayFactory;
		    }
		}

		public UIFactory UIFactory
		{
		    get
		    {
		        return this._uiFactory;
		    }
		}

		/// <summary>
		/// -1 means no promo entry in the pay table; injection and spin handling only run when this
		/// is above -1.
		/// </summary>
		private int _promoIcon = -1;

		/// <summary>
		/// The original state-machine actions, saved before being wrapped so the wrappers can put
		/// them back.
		/// </summary>
		private AbstractIntervalAction _baseStopAction;
		private AbstractIntervalAction _baseSpinToIdleAction;
		private AbstractIntervalAction _baseMakeRequestToStopAction;
		private WaitAction _waitAction;
		/// <summary>
		/// Written by the async request in the wait action, read by the win sequence, and set back
		/// to null after it is shown.
		/// </summary>
		private SpinMiniGameWinResponse _response;
		private SceneObject _sound;

		public LucyOnReelsPromotionComponent
		(
			IconModelComponent iconModelComponent,
			ResourceManager resourceManager,
			MachinesEventAggregator aggregator,
			ScatterMinigameRequestorComponent requestor,
			IOverlayFactory loadingOverlayFactory,
			UIFactory uiFactory,
			GameSession session,
			ICommandFactory commandFactory
		)
		{
			_iconModelComponent = iconModelComponent;
			_resourceManager    = resourceManager;
			_aggregator         = aggregator;
			_requestor          = requestor;
			_loadingOverlayFactory  = loadingOverlayFactory;
			_uiFactory          = uiFactory;
			_session            = session;
			_commandFactory      = commandFactory;
		}

		protected override void OnStart()
		{
		    // Requests the popup's package when the component starts, limited to 30 seconds and
		    // tied to StopToken.
		    this._commandFactory.Get<RequestPackageCommand>().For<LucyOnReelsPromotionPopup>().Execute(this.StopToken, TimeSpan.FromSeconds(30), null);
			// Unsubscribed in OnStop.
			StateMachine.MakeRequest.ParamedEntered += MakeRequestEntered;
		}

		protected override void OnStop()
		{
            StateMachine.MakeRequest.ParamedEntered -= MakeRequestEntered;
        }

		protected override void OnInitialize()
		{
			// With no pay table or no matching item, _promoIcon stays -1 and nothing below runs.
			if (StartGameResponse.PayTable != null)
			{
				var item = StartGameResponse.PayTable.FirstOrDefault(i => i.name.Equals(LucyOnReelsPromotionIconName, StringComparison.OrdinalIgnoreCase));

				if (item != null)
				{
					_promoIcon = item.id;
				}
			}

			if (_promoIcon > -1)
			{
				var ownedResource = _resourceManager.GetOwnedContentManager(PromotionIconObjectPath);
				var contentManager = ownedResource.Resource;

				var promoScene = contentManager.Load<SceneObject>("scene.object", null);
				promoScene.AddOwnerhip(ownedResource);

				// Icons and sounds are refreshed from the icon model's paths before the promo
				// objects are added to them.
				GameEnvironment.Icons = ResourceManager.Get<SceneObject>(_iconModelComponent.IconsPath);
				GameEnvironment.Sounds= ResourceManager.Get<SceneObject>(_iconModelComponent.SoundsPath);
				
				// Width and height of 1 select the "icon_1_1", "anim_1_1" and "size_1_1" objects
				// in the promo scene.
				InjectPromoToIcons(GameEnvironment.Icons, promoScene, new DefaultIconNameConvention("icon_", "anim_"), _promoIcon, 1, 1);
				InjectSoundToSlot(promoScene);
				InjectPromoToSpinedReels(_promoIcon);
				InjectIconEnumerator(_promoIcon);
			}
		}

		private void MakeRequestEntered(SpinResponseEx current, SpinResponseEx previous)
		{
			if (_promoIcon > -1 && current.IsScatter 
				&& current.ViewReels.Any(r => r.Contains(_promoIcon))
				&& current.ScatterType.Equals(PromotionScatterType, StringComparison.OrdinalIgnoreCase)
				&& current.PayingScatterType.Equals(PromotionPayingScatterType, StringComparison.OrdinalIgnoreCase))
			{
				// The response's scatter flag is cleared; the promo win is shown by the wrapped
				// actions set below.
				current.IsScatter = false;
				var promoReel = current.ViewReels.FirstOrDefault(r => r.Contains(_promoIcon));

				if (promoReel != null)
				{
					// Row of the promo icon within its reel; a reel of [3, 7, promo] gives 2.
					var promoLine = promoReel.IndexOf(_promoIcon);

					// The stop and make-request-to-stop originals are restored by the block-spin
					// action. The spin-to-idle original is restored by the last step of its
					// wrapper.
					_baseStopAction = StateMachine.Stop.EnterAction;
					_baseSpinToIdleAction = StateMachine.RegularSpinToIdle.Animation;
					_baseMakeRequestToStopAction = StateMachine.MakeRequestToStopRegularSpin.Animation;

					// Waits for the minigame response first, then runs the original transition
					// animation.
					StateMachine.MakeRequestToStopRegularSpin.Animation = new SeriesAction
					(
						BuildWaitForResponseAction(),
						_baseMakeRequestToStopAction ?? new EmptyAction()
					);

					// Runs the original stop action before blocking input.
					StateMachine.Stop.EnterAction = new SeriesAction
					(
						_baseStopAction ?? new EmptyAction(),
						BuildBlockSpinAction()
					);

					StateMachine.RegularSpinToIdle.SetLazyAnimation(r => new SeriesAction
					(
						BuildLucyAction(current.ViewReels.IndexOf(promoReel), promoLine, _promoIcon),

						_baseSpinToIdleAction ?? new EmptyAction(),
						new FuncAction
						(
							() =>
							{
								StateMachine.RegularSpinToIdle.Animation = _baseSpinToIdleAction;
							}
						)
					));
				}
			}
		}

		/// <summary>
		/// Scales the promo's static and animated icons to the slot cell, renames them by the icon
		/// naming convention, and moves them into the slot icon set. The larger ratio is used: a
		/// 200x150 cell and a 100x100 promo give 2 and 1.5, so scale 2.
		/// </summary>
		private void InjectPromoToIcons(SceneObject slotIcons, SceneObject promoScene, IIconNameConvention convention, int promoIconIndex, int width, int height)
		{
			var promoStatic = promoScene.FindById<SceneObject>(string.Format(PromotionIconStaticTemplate, width, height));
			var promoAnim = promoScene.FindById<SceneObject>(string.Format(PromotionIconAnimTemplate, width, height));
			var promoSize = promoScene.FindById<SceneObject>(string.Format(PromotionIconSizeTemplate, width, height));
			var slotStart = GameEnvironment.RootScene.FindById<SceneObject>("slot_start");

			// With a zero-size cell, scaling is skipped and the promo keeps its own scale.
			if (!slotStart.Model.Size.IsZero)
			{
				var scaleX = 1f * slotStart.Model.Size.Width / promoSize.Model.Size.Width;
				var scaleY = 1f * slotStart.Model.Size.Height / promoSize.Model.Size.Height;
				var scale = scaleX > scaleY ? scaleX : scaleY;

				promoStatic.Model.Scale = promoAnim.Model.Scale = new Vector2D(scale, scale);
			}

			promoStatic.Id = convention.GetName(promoIconIndex, false);
			promoAnim.Id = convention.GetName(promoIconIndex, true);

			// Detached from the promo scene before being added to the slot icons.
			promoStatic.SceneParent.RemoveChild(promoStatic);
			promoAnim.SceneParent.RemoveChild(promoAnim);

			slotIcons.AddChild(promoStatic);
			slotIcons.AddChild(promoAnim);
		}

		/// <summary>
		/// Overwrites the last symbol of the first start reel with the promo icon; does nothing on
		/// a null or empty list.
		/// </summary>
		private void InjectPromoToSpinedReels(int promoIcon)
		{
			if (StartGameResponse.SpinedReels != null && StartGameResponse.SpinedReels.Count > 0)
			{
				var reel = StartGameResponse.SpinedReels[0];
				reel[reel.Count - 1] = promoIcon;
			}
		}

		/// <summary>
		/// The sound node is moved to the root scene, where the win sequence later posts "play" and
		/// "default" to it.
		/// </summary>
		private void InjectSoundToSlot(SceneObject promoScene)
		{
			_sound = promoScene.FindById<SceneObject>("sound");
			_sound.SceneParent.RemoveChild(_sound);
			GameEnvironment.RootScene.AddChild(_sound);
		}

		private void InjectIconEnumerator(int promoIcon)
		{
			// Wraps the current enumerator, passing it in with the promo id, slot state, start
			// response and params.
			GameEnvironment.IconEnumerator = new LucyOnReelsPromotionIconEnumerator(GameEnvironment.IconEnumerator, promoIcon, GameEnvironment.SlotState, StartGameResponse, Params);
		}

		/// <summary>
		/// Runs once at stop. It disables the bottom panel and cheat area, then restores the saved
		/// stop and make-request-to-stop actions.
		/// </summary>
		private AbstractIntervalAction BuildBlockSpinAction()
		{
			return new FuncAction
			(
				() =>
				{
					_aggregator.DisableBottomPanel.OnNext(Unit.Nothing);
					_aggregator.DisableCheatArea.OnNext(Unit.Nothing);
					StateMachine.Stop.EnterAction = _baseStopAction;

					StateMachine.MakeRequestToStopRegularSpin.Animation = _baseMakeRequestToStopAction;
				}
			);
		}

		/// <summary>
		/// Builds a sequence that disables the panel, starts the minigame request, holds on a wait
		/// action until the response arrives, then re-enables the panel.
		/// </summary>
		private AbstractIntervalAction BuildWaitForResponseAction()
		{
			// Kept in a field so the request callback can end it by setting Skip.
			_waitAction = new WaitAction();
			return new SeriesAction
			(
				new FuncAction
				(
					() =>
					{
						_aggregator.DisableBottomPanel.OnNext(Unit.Nothing);
					}
				),
				new FuncAction
				(
					async () =>
					{
					    _response = await _requestor.DoRequest(0);
                        _waitAction.Skip = true;
					},
					false
				),
				_waitAction,
				new FuncAction
				(
					() =>
					{
						_aggregator.EnableBottomPanel.OnNext(Unit.Nothing);
					}
				)
			);
		}

		private AbstractIntervalAction BuildLucyAction(int reel, int line, int index)
		{
			var fade = new FadeSceneObject(GameEnvironment.RootScene.Game, GameEnvironment.RootScene.ContentManager, 0.3f);
			var holder = GameEnvironment.RootScene.FindById<SceneObject>("anim_icons_holder");

			return new SeriesAction
			(
				new LazyAction(() => BuildIconAction(reel, line, index, _response, holder, fade)),
				new FuncAction
				(
					async () =>
					{
						// When the component is stopping, nothing here runs, including re-enabling
						// the panel.
						if (!StopToken.IsCancellationRequested)
						{
							if (_response != null)
							{
								// Only the first possible win is used for the popup, sharing and
								// win events.
								var pointsWin = _response.PossibleWins[0];
								SetViewContext(GameViewContext);

								// The popup is shown only if its package is ready within 5
								// seconds; otherwise cleanup continues without it.
								if (await _commandFactory.Get<RequestPackageCommand>().For<LucyOnReelsPromotionPopup>().Execute(StopToken, TimeSpan.FromSeconds(5), ViewContext))
								{
									var dialogResult = await this.CreateAndShowPopup<SharingPopupResult, LucyOnReelsPromotionComponent>(() => _uiFactory.CreateAndInitialize<LucyOnReelsPromotionPopup>().WithPointsWin(pointsWin));

									// Sharing is dispatched only for a completed popup closed with
									// Confirm.
									if (dialogResult.IsCompleted && dialogResult.Result == SharingPopupResult.Confirm)
									{
										var game = _session.Games.GetById(GameId);
										DispatchBubblingEvent(new GiftSharingEvent(new MiniBonusGameSharing((long) pointsWin, game.Name, game.GameId)));
									}
								}

								// After the popup, the fade is removed, the scatter flag is
								// cleared again, the win and end events go to the parent, and the
								// response is dropped.
								holder.RemoveChild(fade);
								StateMachine.Scatter.CurrentResponse.IsScatter = false;
								Parent.DispatchDivingEvent(new WinAmountEvent(pointsWin));
								Parent.DispatchDivingEvent(new ScatterMinigameEndedEvent(pointsWin, _response.WinType));
								_response = null;
							}

						    // Runs even without a response, so input is always restored if not
						    // stopping.
						    _aggregator.EnableBottomPanel.OnNext(Unit.Nothing);
						    _aggregator.EnableChaetArea.OnNext(Unit.Nothing);
						}
					},
					false
				)
			);
		}

		private AbstractIntervalAction BuildIconAction(int reel, int line, int index, SpinMiniGameWinResponse response, SceneObject holder, SceneObject fade)
		{
		    var icon = GameEnvironment.IconModel.Icon(reel, index, true);

			// Returns an empty action when the icon is missing, the response has no wins, or the
			// component is stopping.
			if (icon == null || response == null || response.PossibleWins == null || response.PossibleWins.Length == 0 || StopToken.IsCancellationRequested)
			{
			    return new EmptyAction();
			}

			var text = icon.FindById<TextSceneObject>("win_text");
		    var duration = icon.Actions[string.Empty].Duration;
		    var c = GameEnvironment.LineModel.GetSymbolBoundLine(0).Line.Vertices[0].Color;
		    var symbolLine = GameEnvironment.LineModel.GetSymbolBoundLine(GameEnvironment.ReelConfig.ReelCount * line + reel);
		    var lineToHit = new ColoringLine(c, symbolLine.Line);
            
			text.Text = response.PossibleWins[0].ToCommaSeparatedStringWithFractional();
		    symbolLine.Color = c;

			// Draws and blinks the highlight line, clears it, adds the fade behind the icons and
			// plays the sound. It then animates the icon, waits, and resets the sound.
			return new SeriesAction
			(
				ActionPlans.Line.AddLinesToDraw(GameEnvironment.LineRenderObject, new System.Collections.Generic.List<ColoringLine> {lineToHit}),
				ActionPlans.Line.Blink(GameEnvironment.LineRenderObject, GameEnvironment.GameConfig.RegularSpinConfig.BlinkDuration, GameEnvironment.GameConfig.RegularSpinConfig.BlinkIterations),
				ActionPlans.Line.ClearLines(GameEnvironment.LineRenderObject),
                new FuncAction
                (
                    () =>
                    {
                        holder.AddChild(fade);
                        fade.DrawOrder = -1;
                        _sound.PostStateMachineEvent("play");
                    },
                    false
                ),
                ActionPlans.Line.StartAnimationOnIcon(GameEnvironment.ReelEngine, reel, line, FastString.Make(string.Empty)),
                ActionPlans.Delay(duration - NoIconTwitchCorrectionTime),
				new FuncAction
				(
					() =>
					{
						_sound.PostStateMachineEvent("default");
					}
				)
			);
		}
	}
}
