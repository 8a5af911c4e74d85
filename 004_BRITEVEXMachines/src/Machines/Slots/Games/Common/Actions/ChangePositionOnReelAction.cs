/*
 * Moves a scene node so that it sits over a given reel cell. The target is a world position read
 * from a PositionOnReelsEngineDto for a reel and line. Two constructors derive the reel and line
 * from a flat index or from an icon-info record. The node comes from a delegate called only when
 * the move happens, which is the first Update (then reporting completion) or End, if the action
 * ends earlier and the on-end flag is set.
 */
using System;
using Evtero;
using Evtero.Actions.Interval;
using Evtero.Components;
using Evtero.Scene.V3;
using ReelsEngine;
using SYDENOR.Common.Logging;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using XLog;
using ILogger = XLog.ILogger;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions
{
	public class ChangePositionOnReelAction : Evtero.Actions.Interval.AbstractIntervalAction
	{
		private readonly PositionOnReelsEngineDto _positionOnReelsEngineDto;
		private readonly int _reelNumber;
		private readonly int _lineNumber;
		private Func<AbstractNode> _nodeSource;
		private readonly bool _changePositionOnEnd;
		private bool _isPositionChanged;

		public ChangePositionOnReelAction(PositionOnReelsEngineDto positionOnReelsEngineDto, int reelNumber, int lineNumber, Func<AbstractNode> nodeSource, bool changePositionOnEnd = false)
		{
			if (positionOnReelsEngineDto == null)
			{
				throw new InvalidOperationException("ChangePositionOnReelAction - PositionOnReelsDto is null.");
			}

			if (nodeSource == null)
			{
				throw new InvalidOperationException("ChangePositionOnReelAction - nodeSourceFunc is null.");
			}

			_positionOnReelsEngineDto = positionOnReelsEngineDto;
			_reelNumber = reelNumber;
			_lineNumber = lineNumber;
			_nodeSource = nodeSource;
			_changePositionOnEnd = changePositionOnEnd;
		}

		public ChangePositionOnReelAction(PositionOnReelsEngineDto positionOnReelsEngineDto, IReelsConfig reelConfig, int positionOnReels, Func<AbstractNode> nodeSource, bool changePositionOnEnd = false)
			: this(positionOnReelsEngineDto, positionOnReels % reelConfig.ReelCount, positionOnReels / reelConfig.ReelCount, nodeSource, changePositionOnEnd)
		{
		}

		public ChangePositionOnReelAction(PositionOnReelsEngineDto positionOnReelsEngineDto, ReelLinePositionIconInfo reelLinePositionIconInfo, Func<AbstractNode> nodeSource, bool changePositionOnEnd = false)
			: this(positionOnReelsEngineDto, reelLinePositionIconInfo.ReelIndex, reelLinePositionIconInfo.LineIndex, nodeSource, changePositionOnEnd)
		{
		}

		public override void End()
		{
			// Applies the move when the action is cut short before its first update, but only if
			// changePositionOnEnd was requested; after an update the flag prevents a second move.
			if (!_isPositionChanged && _changePositionOnEnd)
			{
				ChangePosition();
			}

			base.End();
		}

		protected override bool Update(float elapsedtime, float lastupdatetime)
		{
			ChangePosition();

			return _isPositionChanged;
		}

		private void ChangePosition()
		{
			// The node is resolved here, not at construction, so a node created or replaced after
			// the action was built is the one moved.
			var nodeSource = _nodeSource?.Invoke();
			var worldPosition = GetPositionFromDto();

			if (CheckIfSceneObjectNull(nodeSource))
			{
				// The world point goes through the parent's InvertTransformVector before being
				// assigned to the node's own Position.
				nodeSource.TransformModel.Position = nodeSource.Parent.TransformModel.InvertTransformVector(worldPosition);
			}

			// Clearing the delegate releases what it captured. _isPositionChanged is set even when
			// the node was skipped, so neither Update nor End tries again.
			_nodeSource = null;

			_isPositionChanged = true;
		}

		private Vector2D GetPositionFromDto()
		{
			return _positionOnReelsEngineDto.GetWorldPositionOnReels(_reelNumber, _lineNumber);
		}

		/// <summary>
		/// Returns true only when the node is usable. The checks run in order so each later one can
		/// dereference what earlier ones found non-null, and each failure logs a warning and skips
		/// the move instead of throwing.
		/// </summary>
		private bool CheckIfSceneObjectNull(AbstractNode nodeSource)
		{
			if (nodeSource == null)
			{
				Log.Warn(LogCategory.Machine, $"Skip action. nodeSource is null. ChangePositionOnEnd = {_changePositionOnEnd}", null);
				return false;
			}

			if (nodeSource.IsDisposed)
			{
				Log.Warn(LogCategory.Machine, $"Skip action. SceneObject '{nodeSource.Id}' is disposed. ChangePositionOnEnd = {_changePositionOnEnd}", null);
				return false;
			}

			if (nodeSource.TransformModel == null)
			{
				Log.Warn(LogCategory.Machine, $"Skip action. TransformModel '{nodeSource.Id}' is null. ChangePositionOnEnd = {_changePositionOnEnd}", null);
				return false;
			}

			if (nodeSource.Parent == null)
			{
				Log.Warn(LogCategory.Machine, $"Skip action. Parent is null for SceneObject '{nodeSource.Id}'. ChangePositionOnEnd = {_changePositionOnEnd}", null);
				return false;
			}

			if (nodeSource.Parent.TransformModel == null)
			{
				Log.Warn(LogCategory.Machine, $"Skip action. TransformModel of Parent '{nodeSource.Id}' is null. ChangePositionOnEnd = {_changePositionOnEnd}", null);
				return false;
			}

			return true;
		}

		private static readonly ILogger Log = LogManager.Default.GetLogger(nameof(ChangePositionOnReelAction));
	}
}
