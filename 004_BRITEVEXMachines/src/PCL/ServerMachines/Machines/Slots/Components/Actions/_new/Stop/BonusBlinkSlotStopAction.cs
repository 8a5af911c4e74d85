/*
 * Extends the regular slot stop with a blink on bonus icons. After each reel's stop action, if
 * that reel shows the anticipator, every visible bonus icon on it is sent "twink" and remembered.
 * All blinked icons share one list; a reset action sends each of them "default" and empties the
 * list. That reset runs after the whole stop series, and also inside an anticipation teardown
 * whenever the index being torn down has a bonus icon.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.ReelsSceneObjects;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
	internal class BonusBlinkSlotStopAction : SlotStopAction
	{
		private readonly ReelEngine _engine;
		private readonly List<List<int>> _viewReels;
		private readonly IAnticipationConfig _anticipationConfig;
		private readonly IEnumerable<int> _bonusIcons;
		/// <summary>
		/// Filled while the per-reel blink actions are built, not when they run, and emptied only
		/// when a reset action runs.
		/// </summary>
		private List<SceneObject> _affectedIcons;

		protected IEnumerable<int> BonusIcons => _bonusIcons;
		protected List<SceneObject> AffectedIcons => _affectedIcons;

		internal BonusBlinkSlotStopAction(ReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig, IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivators, IEnumerable<int> bonusIcons)
			: base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivators)
		{
			_engine = engine;
			_viewReels = viewReels;
			_anticipationConfig = anticipationConfig;
			_bonusIcons = bonusIcons;
			_affectedIcons = new List<SceneObject>();
		}

		protected override AbstractIntervalAction Build()
		{
			return new SeriesAction(base.Build(), GetStopBlinkAction());
		}

		protected override AbstractIntervalAction CreateReelStopAction(int reel, ReelStopParams parameters)
		{
			// The blink runs after the base reel stop, so icons blink on a reel that has already
			// been handled by the regular stop.
			return new SeriesAction(base.CreateReelStopAction(reel, parameters), GelReelBlinkAction(reel, parameters));
		}

		protected virtual AbstractIntervalAction GelReelBlinkAction(int reel, ReelStopParams parameters)
		{
			var blinkAction = (AbstractIntervalAction)new EmptyAction();
			// Reels that do not show the anticipator get an empty action, so the series always has
			// a valid second step.
			if (!parameters.ShowAnticipator)
				return blinkAction;

			var actions = new List<AbstractIntervalAction>();
			// _viewReels[reel] holds the icon ids visible on this reel; Intersect yields each
			// matching bonus id once, even if it sits in several rows.
			foreach (var icon in _viewReels[reel].Intersect(_bonusIcons))
			{
				var iconEntity = _engine.IconModel.Icon(reel, icon, false);
				// Only the entity's first component is used, and only when it is a scene object;
				// other icons contribute nothing.
				var iconSceneObject = iconEntity.Components.All[0] as SceneObject;
				if (iconSceneObject != null)
				{
					actions.Add(new FuncAction(() => iconSceneObject.PostStateMachineEvent("twink"), true));
					_affectedIcons.Add(iconSceneObject);
				}
			}
			if (actions.Count > 0)
				blinkAction = new ParallelAction(actions);

			return blinkAction;
		}

		protected override IEnumerable<AbstractIntervalAction> StopAnticipatorForIndex(int index, int count)
		{
			var actions = base.StopAnticipatorForIndex(index, count).ToList();
			// The reset is added only when the base produced teardown actions for this index and
			// the index's icon is a bonus icon, so such icons return to "default" as soon as their
			// anticipation is lost.
			if (actions.Count > 0 && _bonusIcons.Contains(_anticipationConfig.AnticipationIcons[index]))
				actions.Add(GetStopBlinkAction());
			return actions;
		}

		private AbstractIntervalAction GetStopBlinkAction()
		{
			// Reads the shared list when it runs, so it resets every icon added by any blink
			// action built before it.
			return new FuncAction(() =>
			{
				foreach (var affectedIcon in _affectedIcons)
				{
					affectedIcon.PostStateMachineEvent("default");
				}
				_affectedIcons.Clear();
			}, true);
		}
	}
}
