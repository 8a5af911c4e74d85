/*
 * Shows or hides the icon entity that stopped at a given reel and line through the reel engine's
 * SetVisible. The change happens once on the first Update, which then finishes the action. It
 * happens in End instead if the action ended before updating and changeVisibilityOnEnd is true.
 */
using Evtero;
using Evtero.Actions.Interval;
using Evtero.Entities;
using ReelsEngine;
using SYDENOR.Common.Logging;
using XLog;
using ILogger = XLog.ILogger;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions
{
	public class ChangeReelIconVisibilityAction : Evtero.Actions.Interval.AbstractIntervalAction
	{
		private readonly ReelEngine _reelsEngine;
		private readonly int _reelNumber;
		private readonly int _lineNumber;
		private readonly bool _isVisible;
		private readonly bool _changeVisibilityOnEnd;
		private bool _isVisibilityChanged;

		public ChangeReelIconVisibilityAction(ReelEngine reelsEngine, int reelNumber, int lineNumber, bool isVisible, bool changeVisibilityOnEnd = false)
		{
			_reelsEngine = reelsEngine;
			_reelNumber = reelNumber;
			_lineNumber = lineNumber;
			_isVisible = isVisible;
			_changeVisibilityOnEnd = changeVisibilityOnEnd;
		}

		public ChangeReelIconVisibilityAction(ReelEngine reelsEngine, int positionOnReels, bool isVisible, bool changeVisibilityOnEnd = false)
			: this(reelsEngine, positionOnReels % reelsEngine.ReelConfig.ReelCount, positionOnReels / reelsEngine.ReelConfig.ReelCount, isVisible, changeVisibilityOnEnd)
		{
		}

		protected override bool Update(float elapsedtime, float lastupdatetime)
		{
			ChangeVisibility();

			return _isVisibilityChanged;
		}

		public override void End()
		{
			if (!_isVisibilityChanged && _changeVisibilityOnEnd)
			{
				ChangeVisibility();
			}

			base.End();
		}

		private void ChangeVisibility()
		{
			var entity = _reelsEngine.GetStopedEntity(_reelNumber, _lineNumber);

			if (CheckIfEntityNull(entity))
			{
				_reelsEngine.SetVisible(entity, _isVisible);
			}

			// Set even when the entity was missing and only logged, so End will not retry.
			_isVisibilityChanged = true;
		}

		/// <summary>
		/// Returns true when an entity exists; a null one is logged at Info level and treated as an
		/// ordinary skip.
		/// </summary>
		private bool CheckIfEntityNull(Entity entity)
		{
			if (entity == null)
			{
				Log.Info(LogCategory.Machine, $"Skip action. Stopped Entity for reel:{_reelNumber} and line:{_lineNumber} is null. ChangeVisibilityOnEnd = {_changeVisibilityOnEnd}", null);
				return false;
			}

			return true;
		}

		private static readonly ILogger Log = LogManager.Default.GetLogger(nameof(ChangeReelIconVisibilityAction));
	}
}
