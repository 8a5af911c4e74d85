/*
 * Shows one box of a mystery-gift mini-game scene. It makes the box bob up and down on every frame
 * pulse, and it plays the box's reveal steps by posting named events to the scene's state-machine
 * nodes. Callers set it up with WithIndex and WithStartPosition, then call InitBox, which
 * subscribes to FramePulse and records the resting Y and draw order. Stop ends the bobbing, either
 * at once or at the next downward half-cycle. The last position is then saved and the frame
 * handler is unsubscribed, so SetToLastSavedPosition can put the box back there later.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Drawing;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.MysteryGift
{
	[SceneResource("MysteryGift/MiniGame/ItemBox0.object", ScreenConstructor.SharedCM)]
	[MultiSceneResource(SceneVersion.V3, "MysteryGift/MiniGame/ItemBox0.object", "MysteryGift/MiniGame/ItemBox1.object", "MysteryGift/MiniGame/ItemBox2.object")]
	public class MysteryGiftBoxView : UIControlV3
	{
		/// <summary>
		/// Draw order used by SetMaxDrawOrder, so that an opening box is drawn over the other
		/// boxes.
		/// </summary>
		private const int MaxDrawOrder = 90;
		private const float SemiAmplitude = 15f;
		private const int TotalBoxAnimDuration = 3000;
		/// <summary>
		/// One full sine cycle, in radians, spread over TotalBoxAnimDuration milliseconds.
		/// </summary>
		private const double Pi2 = 2 * Math.PI;
		private const int CentralBoxIndex = 1;

		public event Action<int> OnBoxClicked = a => { };

		/// <summary>
		/// Phase offset, so boxes with different start radians bob out of step.
		/// </summary>
		private double _startRadian;
		private float _startPosition;
		private double _startRadianSin;
		private int _drawOrder;
		private bool _requestStop;
		private Vector2D _lastSavedPosition;
		public MysteryGiftBoxType BoxType;
		public bool Stopped;
		public bool Opened;
		private TimeSpan _animStartTimeSpan;
		public int Index;

		public MysteryGiftBoxView(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
		{
		}

		/// <summary>
		/// Fluent setter, so it can be chained with WithStartPosition before InitBox; the index is
		/// the value passed to OnBoxClicked.
		/// </summary>
		public MysteryGiftBoxView WithIndex(int index)
		{
			Index = index;
			return this;
		}

		public MysteryGiftBoxView WithStartPosition(double startRadian)
		{
			_startRadian = startRadian;
			// Also recomputed in InitBox, so the cached sine matches _startRadian whichever order
			// the calls come in.
			_startRadianSin = Math.Sin(_startRadian);
			return this;
		}

		public void InitBox()
		{
			// Starts the bobbing; the handler is removed in SaveLastPositionForFutureUse or
			// Dispose.
			FramePulse.FramePulsate += OnFramePulse;
			_startRadianSin = Math.Sin(_startRadian);
			// Resting Y; every bobbing position is computed as an offset from this value.
			_startPosition = TransformModel.Position.Y;
			// Saved so ResetDrawOrder can undo SetMaxDrawOrder.
			_drawOrder = DrawOrder;
			_itemItem.Clicked += () => { OnBoxClicked.Invoke(Index); };
		}

		private void OnFramePulse(float obj)
		{
			if (Stopped)
				return;
			// The first pulse after subscribing fixes time zero for the phase calculation.
			if (_animStartTimeSpan == TimeSpan.Zero)
				_animStartTimeSpan = Game.TotalTime;

			// The elapsed time is wrapped into one 3000 ms period. For example, 750 ms with a
			// start radian of 0 gives 750/3000 × 2π = π/2, so sin = 1.
			var sin = Math.Sin(((Game.TotalTime - _animStartTimeSpan).TotalMilliseconds % TotalBoxAnimDuration / TotalBoxAnimDuration) * Pi2 + _startRadian);
			var semiY = SemiAmplitude * sin;
			// Subtracting 15 × sin(startRadian) makes y equal _startPosition at time zero for any
			// phase. With startRadian π/2, the first frame gives start + 15 − 15 = start. Y then
			// ranges over ±15 around that shifted centre.
			var y = _startPosition + semiY - SemiAmplitude * _startRadianSin;
			// A requested stop only takes effect when Y is increasing and the sine is negative.
			// The box freezes at its current Y, and the new y is not applied.
			if (y > TransformModel.Position.Y && sin < 0 && _requestStop)
			{
				Stopped = true;
				SaveLastPositionForFutureUse();
				return;
			}

			TransformModel.Position = new Vector2D(TransformModel.Position.X, (float) y);
		}

		public void Stop(bool immediately)
		{
			_requestStop = true;
			// Stop(false) keeps any earlier Stopped value and leaves the frame handler to end the
			// motion at the next valid point.
			Stopped = immediately || Stopped;
			if (Stopped)
				SaveLastPositionForFutureUse();
		}

		public void SetToLastSavedPosition()
		{
			TransformModel.Position = _lastSavedPosition;
		}

		public void SetMaxDrawOrder()
		{
			DrawOrder = MaxDrawOrder;
		}

		public void ResetDrawOrder()
		{
			DrawOrder = _drawOrder;
		}

		public async Task ShowExplosion()
		{
			SetMaxDrawOrder();
			// Opened becomes true only after the explosion event's task completes.
			await _itemItem.PostStateMachineEventAsync("explosion");
			Opened = true;
		}

		public void SetBoxAmount(double amount)
		{
			var text = amount.ToCommaSeparatedString();
			_itemValue.ChangeText(text);
			// Only the value text is null-checked here; the blurred copy is updated only when that
			// node exists.
			if (_valueBlur != null)
				_valueBlur.TextLineRenderer.Text = text;
		}

		public void SetBoxMultiplier(int multiplier)
		{
			// Gives, for example, "X5" for a multiplier of 5.
			var text = $"X{multiplier.ToString()}";
			_multiplierIconTriggerMultiplierTxt.ChangeText(text);
			_multiplierTxtDim.TextLineRenderer.Text = text;
		}

		public void ShowCracks(RenderTargetNode boxCrackNode)
		{
			_cracks.TextureRenderer.Texture = boxCrackNode.Renderer.TargetTexture;
		}

		public Task ShowDim()
		{
			// Jackpot and Multiplier boxes each use their own dim event; every other type uses the
			// plain "dim".
			switch (BoxType)
			{
				case MysteryGiftBoxType.Jackpot:
					return _itemItem.PostStateMachineEventAsync("dim_joker");
				case MysteryGiftBoxType.Multiplier:
					return _itemItem.PostStateMachineEventAsync("dim_multiplier");
				default:
					return _itemItem.PostStateMachineEventAsync("dim");
			}
		}

		public Task ShowNormalWin()
		{
			CloudTrigger_ShowCloud();
			return _itemItem.PostStateMachineEventAsync("win");
		}

		public Task ShowJokerAmount()
		{
			return _itemItem.PostStateMachineEventAsync("joker");
		}

		public async Task ShowMultiplierAmount()
		{
			// Explosion and cloud come first. The multiplier event is posted after them, and this
			// method does not wait for it to finish.
			await ShowAmount();
			_itemItem.PostStateMachineEvent("multiplier");
		}

		public async Task ShowAmount()
		{
			await ShowExplosion();
			CloudTrigger_ShowCloud();
		}

		public async Task ShowMultiplierIcon(RenderTargetNode starsTargetNode)
		{
			ItemItem_MultiplierShake();
			// Set above MaxDrawOrder (90), so the icon is drawn over a box that is raised for its
			// explosion.
			_multiplierIconTrigger.DrawOrder = 99;
			await _multiplierIconTrigger.PostStateMachineEventAsync("ShowMultiplierIcon");
			// The star textures are pointed at the render target only after the show animation
			// finishes, and then the target's first child is told to play.
			foreach (var s in _multiplierIconTriggerStars)
				s.TextureRenderer.Texture = starsTargetNode.Renderer.TargetTexture;
			starsTargetNode.GetFirstChild<ControlNode>().PostStateMachineEvent("show");
		}

		public Task ShowYouWonMultiplier()
		{
			// Fire-and-forget; the returned task tracks only the hiding of the multiplier icon.
			_itemItem.PostStateMachineEvent("YouWonMultiplier");
			return _multiplierIconTrigger.PostStateMachineEventAsync("HideMultiplierIcon");
		}

		public Task ShowJokerIcon(RenderTargetNode renderTargetNode)
		{
			_jokerConfetti.TextureRenderer.Texture = renderTargetNode.Renderer.TargetTexture;
			renderTargetNode.GetFirstChild<ControlNode>().PostStateMachineEvent("ShowConfetti");
			return _jokerIconTrigger.PostStateMachineEventAsync("ShowJoker");
		}

		public Task HideJokerIcon()
		{
			return _jokerIconTrigger.PostStateMachineEventAsync("HideJoker");
		}

		public Task ShowSumAmount()
		{
			// The central box keeps its cloud during the sum; every other box hides it.
			if (Index != CentralBoxIndex)
				CloudTrigger_HideCloud();
			return _itemItem.PostStateMachineEventAsync("SumAmount");
		}

		private void SaveLastPositionForFutureUse()
		{
			// Unsubscribing before reading the position makes sure no later pulse moves the box
			// away from the saved value.
			FramePulse.FramePulsate -= OnFramePulse;
			_lastSavedPosition = TransformModel.Position;
		}

		protected override void Dispose(bool disposing)
		{
			// The frame-pulse handler is removed only when disposing is true.
			if (disposing)
				FramePulse.FramePulsate -= OnFramePulse;
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method and the wrappers below post a single named event and do not wait for the
		/// transition. Several of them send the same event names as the awaitable Show methods
		/// above.
		/// </summary>
		public void Item_Default()
		{
			_item.PostStateMachineEvent("default");
		}
		
		public void Item_Show()
		{
			_item.PostStateMachineEvent("show");
		}
		
		public void CloudTrigger_Default()
		{
			_cloudTrigger.PostStateMachineEvent("default");
		}
		
		public void CloudTrigger_ShowCloud()
		{
			_cloudTrigger.PostStateMachineEvent("ShowCloud");
		}
		
		public void CloudTrigger_HideCloud()
		{
			_cloudTrigger.PostStateMachineEvent("HideCloud");
		}
		
		public void ItemItem_NoSoundHover()
		{
			_itemItem.PostStateMachineEvent("noSoundHover");
		}
		
		public void ItemItem_YesSoundHover()
		{
			_itemItem.PostStateMachineEvent("yesSoundHover");
		}
		
		public void ItemItem_Up()
		{
			_itemItem.PostStateMachineEvent("up");
		}
		
		public void ItemItem_Win()
		{
			_itemItem.PostStateMachineEvent("win");
		}
		
		public void ItemItem_Joker()
		{
			_itemItem.PostStateMachineEvent("joker");
		}
		
		public void ItemItem_Multiplier()
		{
			_itemItem.PostStateMachineEvent("multiplier");
		}
		
		public void ItemItem_YouWonMultiplier()
		{
			_itemItem.PostStateMachineEvent("YouWonMultiplier");
		}
		
		public void ItemItem_MultiplierShake()
		{
			_itemItem.PostStateMachineEvent("MultiplierShake");
		}
		
		public void ItemItem_Amount()
		{
			_itemItem.PostStateMachineEvent("amount");
		}
		
		public void ItemItem_SumAmount()
		{
			_itemItem.PostStateMachineEvent("SumAmount");
		}
		
		public void ItemItem_Dim()
		{
			_itemItem.PostStateMachineEvent("dim");
		}
		
		public void ItemItem_DimJoker()
		{
			_itemItem.PostStateMachineEvent("dim_joker");
		}
		
		public void ItemItem_DimMultiplier()
		{
			_itemItem.PostStateMachineEvent("dim_multiplier");
		}
		
		public void ItemItem_Shake()
		{
			_itemItem.PostStateMachineEvent("shake");
		}
		
		public void ItemItem_Explosion()
		{
			_itemItem.PostStateMachineEvent("explosion");
		}
		
		public void JokerIconTrigger_Default()
		{
			_jokerIconTrigger.PostStateMachineEvent("Default");
		}
		
		public void JokerIconTrigger_ShowJoker()
		{
			_jokerIconTrigger.PostStateMachineEvent("ShowJoker");
		}
		
		public void JokerIconTrigger_HideJoker()
		{
			_jokerIconTrigger.PostStateMachineEvent("HideJoker");
		}
		
		public void MultiplierIconTrigger_Default()
		{
			_multiplierIconTrigger.PostStateMachineEvent("Default");
		}
		
		public void MultiplierIconTrigger_ShowMultiplierIcon()
		{
			_multiplierIconTrigger.PostStateMachineEvent("ShowMultiplierIcon");
		}
		
		public void MultiplierIconTrigger_HideMultiplierIcon()
		{
			_multiplierIconTrigger.PostStateMachineEvent("HideMultiplierIcon");
		}
		/// <summary>
		/// Scene nodes bound by id in InitializeComponents; they must not be used before it has
		/// run.
		/// </summary>
		public ControlNode _item;
		public ControlNode _cloudTrigger;
		public ButtonNode _itemItem;
		public ControlNode _jokerIconTrigger;
		public ControlNode _multiplierIconTrigger;
		public ContainerNode _box;
		public TextureNode _jokerConfetti;
		public BitmapTextNode _valueBlur;
		public TextureNode _cracks;
		public IReadOnlyCollection<BitmapTextNode> _itemValue;
		public IReadOnlyCollection<TextureNode> _multiplierIconTriggerStars;
		public IReadOnlyCollection<BitmapTextNode> _multiplierIconTriggerMultiplierTxt;
		public IReadOnlyCollection<BitmapTextNode> _multiplierIconTriggertxtMultiplier;
		public BitmapTextNode _txtCoins;
		public BitmapTextNode _multiplierTxtDim;
		public BitmapTextNode _txtMultiplier;

		/// <summary>
		/// The lookups are nested: _itemItem is found under _item, and _box is found under
		/// _itemItem. Each parent must therefore be resolved before its children.
		/// base.InitializeComponents runs last.
		/// </summary>
		protected override void InitializeComponents()
		{
			_item = _sceneObject.FindById<ControlNode>("item");
			_cloudTrigger = _item.FindById<ControlNode>("CloudTrigger");
			_itemItem = _item.FindById<ButtonNode>("Item");
			_jokerIconTrigger = _item.FindById<ControlNode>("JokerIconTrigger");
			_multiplierIconTrigger = _item.FindById<ControlNode>("MultiplierIconTrigger");
			_box = _itemItem.FindById<ContainerNode>("box");
			_jokerConfetti = _itemItem.FindById<TextureNode>("JokerConfetti");
			_valueBlur = _itemItem.FindById<BitmapTextNode>("ValueBlur");
			_cracks = _itemItem.FindById<TextureNode>("Cracks");
			_itemValue = _itemItem.FindAllById<BitmapTextNode>("Value");
			_multiplierIconTriggerStars = _multiplierIconTrigger.FindAllById<TextureNode>("Stars");
			_multiplierIconTriggerMultiplierTxt = _multiplierIconTrigger.FindAllById<BitmapTextNode>("MultiplierTxt");
			_multiplierIconTriggertxtMultiplier = _multiplierIconTrigger.FindAllById<BitmapTextNode>("txtMultiplier");
			_txtCoins = _box.FindById<BitmapTextNode>("txtCoins");
			_multiplierTxtDim = _box.FindById<BitmapTextNode>("MultiplierTxtDim");
			_txtMultiplier = _box.FindById<BitmapTextNode>("txtMultiplier");
			base.InitializeComponents();
		}
		
		/// <summary>
		/// The getter reports touch acceptance only. The setter keeps Disabled as its inverse, so
		/// the button's look matches whether it can be clicked.
		/// </summary>
		public bool Clickable
		{
			get
			{
				return _itemItem.AcceptTouch;
			}
			set
			{
				_itemItem.AcceptTouch = value;
				_itemItem.Disabled = !value;
			}
		}
	}
}
