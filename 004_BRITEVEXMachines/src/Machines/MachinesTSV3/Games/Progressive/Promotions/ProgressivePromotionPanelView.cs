/*
 * Drives the progressive promotion panel in a scene. The constructor finds the named nodes once;
 * the other members then post show and hide events, write prize texts, and build timed actions for
 * pool count-ups, progress updates, icon blinking and diamonds flying from reel icons to the
 * prizes. The three prize slots are held in parallel arrays ordered Mini, Major, Mega, and each
 * method taking a ProgressivePromotionInfo array reads it by that same index. If the panel node is
 * missing, the constructor returns early and leaves every other field null, so callers must check
 * Valid before using any other member.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions.Interval;
using Evtero.Entities;
using Evtero.Ext;
using Evtero.Ext.Actions;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Utils;
using BRITEVEX.Machines.Slots.Games.Common;
using SM.TextValueFormatter.Implementation;
using SM.TextValueFormatter.Implementation.Container;
using SM.TextValueFormatter.Model;
using Evtero.Ext.Utils;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Promotions.Progressive
{
	class ProgressivePromotionPanelView
	{
		private const string PanelName = "promo_jackpot_panel";
		private const string DiamondName = "diamond_0";
		private const string DiamondSoundName = "diamond_sound";
		private const string PrizePoolTextName = "jackpot_txt";
		private const string ProgressTextName = "diamond_txt";
		private const string ProgressSizeTextName = "progress_txt";

		private const string ProgressMiniName = "mini_win";
		private const string ProgressMajorName = "major_win";
		private const string ProgressMegaName = "mega_win";

		private readonly ReelEngine _reelEngine;
		private readonly AbstractNode _iconHolder;

		private readonly ControlNode _panel;
		private readonly ControlNode _diamond;
		private readonly ControlNode _sound;
		private readonly DrawClonesSceneObject _flyClonesObject;
		private readonly RangeFormatContainer _prizeFormatter;

		protected readonly ControlNode[] _prizes;
		protected readonly BitmapTextNode[] _prizeValue;
		protected readonly BitmapTextNode[] _prizeProgress;
		protected readonly BitmapTextNode[] _prizeSize;
		protected readonly ProgressivePromotionType[] _prizeTypes;

		public bool Valid => _panel != null;

		public ProgressivePromotionPanelView(AbstractNode scene, ReelEngine reelEngine)
		{
			_panel = scene.FindById<ControlNode>(PanelName);
			if (_panel == null) return;

			_reelEngine = reelEngine;
			_iconHolder = scene.FindById("icons_holder");

			_diamond = scene.FindById<ControlNode>(DiamondName);
			_sound = scene.FindById<ControlNode>(DiamondSoundName);

			// Parent and draw order are read before the diamond is removed so the clone drawer can
			// take its place at the same depth.
			ContainerNode parent = _diamond.Parent;
			int drawOrder = _diamond.DrawOrder;
			parent.RemoveChild(_diamond, ComponentRemoveMode.Remove);

			// Wrap zeroes the diamond's own position and draw order, so each drawn clone is placed
			// only by SetPositions.
			_flyClonesObject = new DrawClonesSceneObject(Wrap(_diamond));
			_flyClonesObject.DrawOrder = drawOrder;
			parent.AddChild(_flyClonesObject);

			_prizes = new[]
			{
				_panel.FindById<ControlNode>(ProgressMiniName),
				_panel.FindById<ControlNode>(ProgressMajorName),
				_panel.FindById<ControlNode>(ProgressMegaName)
			};
			// Must stay in the same order as _prizes, because ResetCoins matches flags to text
			// nodes by index.
			_prizeTypes = new []
			{
				ProgressivePromotionType.Mini,
				ProgressivePromotionType.Major,
				ProgressivePromotionType.Mega
			};
			var count = _prizes.Length;
			_prizeValue = new BitmapTextNode[count];
			_prizeProgress = new BitmapTextNode[count];
			_prizeSize = new BitmapTextNode[count];
			for (var i = 0; i < count; i++)
			{
				_prizeValue[i] = _prizes[i].FindById<BitmapTextNode>(PrizePoolTextName);
				_prizeProgress[i] = _prizes[i].FindById<BitmapTextNode>(ProgressTextName);
				_prizeSize[i] = _prizes[i].FindById<BitmapTextNode>(ProgressSizeTextName);
			}

			// The two ranges meet at one million: smaller pools are shown with comma separators,
			// larger ones with the simple digit formatter.
			_prizeFormatter = new RangeFormatContainer(
				new RangeFormatterInfo(new FormatRangeInfo(double.MinValue, 1000000), new CommaSeparatedRangeFormatter()),
				new RangeFormatterInfo(new FormatRangeInfo(1000000, double.MaxValue), new SimpleDigitRangeFormatter()));
		}

		public void Show()
		{
			_panel.PostStateMachineEvent("show");
		}

		public void Hide()
		{
			_panel.PostStateMachineEvent("hide");
		}

		/// <summary>
		/// Builds one 500 ms count-up per prize and runs them in parallel; info needs at least as
		/// many entries as there are prize slots.
		/// </summary>
		public virtual AbstractIntervalAction GetCoinsAnimation(ProgressivePromotionInfo[] info)
		{
			var actions = new AbstractIntervalAction[_prizes.Length];
			for (var i = 0; i < _prizes.Length; i++)
			{
				var value = info[i].Pool;
				// Pools above one million animate as a long, so Convert.ToInt64 rounds to the
				// nearest integer (2500000.6 becomes 2500001); smaller pools animate as doubles.
				if (value > 1000000)
				{
					actions[i] = new AnimateTextLabelLongValueAction(new TextRendererNode[] { _prizeValue[i] }, Convert.ToInt64(value), 500);
				}
				else
				{
					actions[i] = new AnimateTextLabelDoubleValueAction(new TextRendererNode[] { _prizeValue[i] }, value, 500);
				}
			}
			return new ParallelInterval(actions);
		}

		/// <summary>
		/// prize may combine flags: Mini|Mega sets slots 0 and 2 to "0" and leaves Major untouched.
		/// </summary>
		public void ResetCoins(ProgressivePromotionType prize)
		{
			for (var i = 0; i < _prizeValue.Length; i++)
			{
				if (prize.HasFlag(_prizeTypes[i]))
				{
					_prizeValue[i].TextLineRenderer.Text = "0";
				}
			}
		}

		/// <summary>
		/// Shows CorrectedProgress, the count already wrapped by size, while GetIncrementAnimation
		/// shows the raw CurrentProgress.
		/// </summary>
		public virtual void SetInfo(ProgressivePromotionInfo[] info)
		{
			for (var i = 0; i < _prizes.Length; i++)
			{
				_prizeValue[i].TextLineRenderer.Text = _prizeFormatter.Format(info[i].Pool);
				_prizeProgress[i].TextLineRenderer.Text = info[i].CorrectedProgress.ToCommaSeparatedString();
				_prizeSize[i].TextLineRenderer.Text = info[i].Size.ToCommaSeparatedString();
			}
		}

		public virtual AbstractIntervalAction GetIncrementAnimation(ProgressivePromotionInfo[] info)
		{
			// The first prize's "anim" state length is used as the wait for all three prizes.
			var duration = _prizes[0].FindStateDuration("anim");
			return new SequenceInterval(
				Act.Code(() =>
				{
					for (var i = 0; i < _prizes.Length; i++)
					{
						_prizes[i].PostStateMachineEvent("anim");
						_prizeValue[i].TextLineRenderer.Text = _prizeFormatter.Format(info[i].Pool);
						_prizeProgress[i].TextLineRenderer.Text = info[i].CurrentProgress.ToCommaSeparatedString();
					}
				}),
				Act.Wait(duration)
				);
		}

		public AbstractIntervalAction GetIconAnimation(List<IconInfo> icons)
		{
			// Only the first icon's id is used to read the blink length, so icons must not be
			// empty; if no entity is returned, the wait is 0.
			var animEntity = _reelEngine.IconModel.Icon(0, icons[0].IconId, true);
			var iconBlinking = animEntity?.Actions[""].DurationInMilliseconds ?? 0;

			// Starts the blink on every listed icon, waits one blink length, then stops them all.
			return new SequenceInterval(
				Act.Code(() => ForeachIconEntity(icons, entity => _reelEngine.StartAnimation(entity, ""))),
				Act.Wait(iconBlinking),
				Act.Code(() => ForeachIconEntity(icons, entity => _reelEngine.StopAnimation(entity, "")))
			);
		}

		public AbstractIntervalAction GetFlyAnimation(List<IconInfo> icons)
		{
			// Positions are taken when the action is built, not when it runs, so panel or reel
			// movement in between is not tracked.
			var iconPositions = GetIconPositions(icons);
			var prizePositions = GetPrizePositions(_prizes);
			var duration = _diamond.FindStateDuration("anim");
			var flyInterpolator = new IntervalToVectorsInterpolator(iconPositions, prizePositions);

			var flyAction = new InterpolateIntervalAction<float>
			{
				DurationInMilliseconds = (int)duration,
				InterpolateFunction = (a, b, t) => t * t
			};
			flyAction.ValueChange += interval => _flyClonesObject.SetPositions(flyInterpolator.Interpolate(interval));
			// Null is passed to the clone drawer once the flight ends.
			flyAction.Done += () => _flyClonesObject.SetPositions(null);

			// The diamond and sound states switch before the flight, and the diamond returns to
			// "default" after it.
			return new SequenceInterval(
				Act.ChangeState(_diamond, "anim"),
				Act.ChangeState(_sound, "play"),
				flyAction,
				Act.ChangeState(_diamond, "default")
				);
		}

		private void ForeachIconEntity(IReadOnlyList<IconInfo> icons, Action<Entity> action)
		{
			for (var i = 0; i < icons.Count; i++)
			{
				// Cells without a stopped entity are skipped.
				var entity = _reelEngine.GetStopedEntity(icons[i].ReelId, icons[i].RowId);
				if (entity != null) action(entity);
			}
		}

		private Vector2D[] GetPrizePositions(ControlNode[] prizes)
		{
			var positions = new Vector2D[prizes.Length];
			for (var i = 0; i < positions.Length; i++)
			{
				positions[i] = prizes[i].TransformModel.WorldTransform.Position;
			}
			return positions;
		}

		private Vector2D[] GetIconPositions(IReadOnlyList<IconInfo> icons)
		{
			var positions = new Vector2D[icons.Count];
			for (var i = 0; i < positions.Length; i++)
			{
				// Each icon's centre is the holder's world position plus symbol size times index
				// plus one half; with 100×80 symbols, reel 2, row 1 gives an offset of (250, 120).
				positions[i] = _iconHolder.TransformModel.WorldTransform.Position + new Vector2D
				(
					_reelEngine.ReelConfig.SymbolSize.X * (icons[i].ReelId + 0.5f),
					_reelEngine.ReelConfig.SymbolSize.Y * (icons[i].RowId + 0.5f)
				);
			}
			return positions;
		}

		private static ReferenceModelNode Wrap(AbstractNode obj)
		{
			var refNode = new ReferenceModelNode(obj.Game, 0);
			obj.TransformModel.Position = Vector2D.Zero;
			obj.DrawOrder = 0;
			refNode.AddChild(obj);
			return refNode;
		}
	}
}
