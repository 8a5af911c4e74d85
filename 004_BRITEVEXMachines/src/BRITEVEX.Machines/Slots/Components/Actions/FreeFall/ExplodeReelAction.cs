/*
 * Builds the fall-down sequence for one reel after its winning positions have exploded. Surviving
 * icons above the lowest exploded row move down by the number of exploded rows below them. The
 * exploded entities are then reused and dropped into the rows freed at the top. Before each move,
 * the target row's icon is set from _newViewReels, and each move is followed by a fixed delay.
 * FallingSoundAction waits until the first moved entity stops, then plays the reel's stop sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;

namespace BRITEVEX.Machines.Slots.Components.Actions.FreeFall
{
	internal class ExplodeReelAction : BaseAction
	{
		private const int FallDelay = 250;
		private readonly FreeFallReelsEngine _engine;
		private readonly int _reel;
		private readonly int[] _lines;
		private readonly List<List<int>> _newViewReels;
		private readonly ISpinConfig _config;
		private readonly IReelSoundModel _sounds;

		internal ExplodeReelAction(FreeFallReelsEngine engine, int reel, int[] lines, List<List<int>> newViewReels,
			ISpinConfig config, IReelSoundModel sounds)
		{
			this._engine = engine;
			this._reel = reel;
			this._lines = lines;
			this._newViewReels = newViewReels;
			this._config = config;
			this._sounds = sounds;
		}

		protected override AbstractIntervalAction Build()
		{
			var maxVelocity = new Vector2D(0, _config.SpinSpeed);
			// Sorts in descending order, so _lines[0] is the largest exploded row index and the
			// scan starts just above it.
			Array.Sort(_lines, (x, y) => y - x);
			var actions = new List<AbstractIntervalAction>();
			// The exploded entities are captured before any move is queued, in descending row
			// order, so they can be reused as the refilling icons.
			var hiden = _lines
							.Select(t => _engine.GetStopedEntity(_reel, t))
							.ToList();
			var diff = 1;
			var i = 1;
			Entity fallingEntity = null;
			// Example with _lines {3,1}: row 2 moves to 3 with diff 1; row 1 is exploded, so diff
			// becomes 2; row 0 moves to 2. The second loop then puts the hidden entities into rows
			// 1 and 0.
			for (var idx = _lines[0] - 1; idx >= 0; idx--)
			{
				if (i < _lines.Length && idx == _lines[i])
				{
					diff++;
					i++;
				}
				else
				{
					var entity = _engine.GetStopedEntity(_reel, idx);
					if (fallingEntity == null)
					{
						fallingEntity = entity;
					}
					// Copied into a local per iteration because the lambda runs later, when the
					// series reaches it.
					var path = idx + diff;

					actions.Add(new FuncAction(() =>
					{

						_engine.IconEnumerator.SetWinIndex(_reel, path, _newViewReels[_reel][path]);
						_engine.MoveEntityTo(entity, path, maxVelocity);
					}));

					actions.Add(new EmptyAction {Duration = FallDelay});
				}
			}

			for (var h = 0; h < hiden.Count; h++)
			{
				var closure = h;
				// After the first loop, diff equals the number of distinct exploded rows.
				// Decrementing fills rows from diff-1 down to 0.
				diff--;
				var path = diff;
				// When no icon survives above the lowest explosion, the sound is tied to the first
				// reused entity instead.
				if (fallingEntity == null)
				{
					fallingEntity = hiden[closure];
				}
				actions.Add(new FuncAction(() =>
				{

					_engine.IconEnumerator.SetWinIndex(_reel, path, _newViewReels[_reel][path]);
					_engine.MoveEntityTo(hiden[closure], path, maxVelocity);
				}));

				actions.Add(new EmptyAction {Duration = FallDelay});
			}
			// The sound action subscribes in its constructor, which runs when this Build runs, so
			// it is listening before any move starts.
			actions.Add(new FallingSoundAction(_engine, fallingEntity, _reel, _sounds));
			return new SeriesAction(actions);
		}
	}
	/// <summary>
	/// Completes once the given entity raises EntityStoped. If the entity or the sound model is
	/// null, it is an empty action.
	/// </summary>
	internal class FallingSoundAction : BaseAction
	{
		private readonly AbstractIntervalAction _action;

		internal FallingSoundAction(ReelEngine engine, Entity firstFallingEntity, int reel, IReelSoundModel sounds)
		{
			if (firstFallingEntity == null || sounds == null)
			{
				_action = new EmptyAction();
				return;
			}
			var waitAction = new WaitAction();
			Action<Entity> callback = null;
			callback = entity =>
			{
				if (!entity.Equals(firstFallingEntity))
				{
					return;
				}
				// Unsubscribes on the first matching stop, so the sound plays once and the handler
				// is not kept alive.
				engine.EntityStoped -= callback;
				var sound = sounds.GetStopReelSound(reel);
				if (sound != null)
				{
					sound.Play();
				}
				waitAction.Skip = true;
			};

			engine.EntityStoped += callback;
			_action = waitAction;
		}

		protected override AbstractIntervalAction Build()
		{
			return _action;
		}
	}
}
