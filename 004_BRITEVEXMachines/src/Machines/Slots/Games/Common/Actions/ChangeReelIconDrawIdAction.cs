/*
 * Replaces the drawable index of the icon entity that stopped at a given reel and line, changing
 * what is drawn in that cell. The work is done once on the first Update, which then finishes the
 * action. It is done in End instead if the action ended earlier and changeReelIconDrawIdOnEnd is
 * true.
 */
using Evtero;
using Evtero.Actions.Interval;
using Evtero.Entities;
using Evtero.Ext;
using ReelsEngine;
using ReelsEngine.Components;
using SYDENOR.Common.Logging;
using XLog;
using ILogger = XLog.ILogger;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions
{
	public class ChangeReelIconDrawIdAction : Evtero.Actions.Interval.AbstractIntervalAction
	{
		private readonly ReelEngine _reelsEngine;
		private readonly int _newIconDrawId;
		private readonly int _reelNumber;
		private readonly int _lineNumber;
		private readonly bool _changeReelIconDrawIdOnEnd;
		private bool _isDrawIdChanged;

		public ChangeReelIconDrawIdAction(ReelEngine reelsEngine, int newIconDrawId, int reelNumber, int lineNumber, bool changeReelIconDrawIdOnEnd = false)
		{
			if (reelsEngine == null)
			{
				throw new System.ArgumentException("ChangeReelIconDrawIdAction - ReelEngine is null.");
			}
			
			_reelsEngine = reelsEngine;
			_newIconDrawId = newIconDrawId;
			_reelNumber = reelNumber;
			_lineNumber = lineNumber;
			_changeReelIconDrawIdOnEnd = changeReelIconDrawIdOnEnd;
		}

		public ChangeReelIconDrawIdAction(ReelEngine reelsEngine, int newIconDrawId, int positionOnReels, bool changeReelIconDrawIdOnEnd = false)
			: this(reelsEngine, newIconDrawId, positionOnReels % reelsEngine.ReelConfig.ReelCount, positionOnReels / reelsEngine.ReelConfig.ReelCount, changeReelIconDrawIdOnEnd)
		{
		}

		protected override bool Update(float elapsedtime, float lastupdatetime)
		{
			ChangeReelIconDrawId();

			return _isDrawIdChanged;
		}

		public override void End()
		{
			if (!_isDrawIdChanged && _changeReelIconDrawIdOnEnd)
			{
				ChangeReelIconDrawId();
			}

			base.End();
		}

		private void ChangeReelIconDrawId()
		{
			// The component index for DrawableIndex is looked up on every run. The new id is then
			// written through TrySetEntityIndex on the entity returned by GetStopedEntity.
			var drawableIndex = _reelsEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
			var entity = _reelsEngine.GetStopedEntity(_reelNumber, _lineNumber);

			if (CheckIfEntityNull(entity))
			{
				entity.TrySetEntityIndex(drawableIndex, _newIconDrawId);
			}

			// Marked done even when no entity was found, so a missing entity is logged once and
			// never retried in End.
			_isDrawIdChanged = true;
		}

		private bool CheckIfEntityNull(Entity entity)
		{
			if (entity == null)
			{
				Log.Info(LogCategory.Machine, $"Skip action. Stopped Entity for reel:{_reelNumber} and line:{_lineNumber} is null. ChangeReelIconDrawIdOnEnd = {_changeReelIconDrawIdOnEnd}", null);
				return false;
			}

			return true;
		}

		private static readonly ILogger Log = LogManager.Default.GetLogger(nameof(ChangeReelIconDrawIdAction));
	}
}
