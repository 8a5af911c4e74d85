/*
 * Builds the firefly animation for spins with random wilds. It decodes the wild cell ids in the
 * spin response, keeps those whose visible icon is the additional wild, and splits them by id
 * parity into groups of at most four, with one FireflyPath per group. Each path becomes a series
 * that places the firefly, turns it left or right on horizontal moves, tweens it from cell to cell
 * and reveals a wild placeholder at each wild. All paths run between a prepare step (disable
 * panel, show background) and a finish step (hide background, enable panel). Building an animation
 * sets a flag, so the next CleanUp hides the revealed wilds once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Infrastructure.Executor.CustomAction;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Game284
{
	internal class GatorTreasureFireflyNavigator
	{
		private const int MaxSubgroupSize = 4;

		private const int AdditionalWildId = 12;

		private const string FireflyName = "wild_firefly";

		private const string FireflyBgName = "firefly_bg";

		private const string FireflySoundName = "firefly_sound";

		private const string WildIconName = "wild_icon_rt";

		private const string ShowBgState = "wild_show";

		private const string HideBgState = "wild_hide";

		private const string FlyLeftState = "fly_to_left";

		private const string FlyRightState = "fly_to_right";

		/// <summary>
		/// Pause appended after each firefly's flight before the next path starts.
		/// </summary>
		private const float NextFireflyDelay = 2000f;

		private const float FireflyFlyDuration = 500f;

		private const float WildAppearDuration = 500f;

		private const string WildPlaceholderPattern = "wild_{0}";

		private const string FireflyHideState = "default";

		private const string WildPlaceholderHideState = "default";

		private const string WildIconHideState = "hide";

		private const string WildPlaceholderShowState = "show";

		private const string WildIconrShowState = "show";

		private readonly SceneObject _firefly;

		private readonly SceneObject _bg;

		private readonly SceneObject _wildRender;

		private readonly SceneObject[] _wilds;

		private readonly BaseSoundSceneObject _sound;

		private readonly Vector2D _startPosition;

		private readonly Vector2D _symbolSize;

		private readonly Action _disablePanelAction;

		private readonly Action _enablePanelAction;

		private IReelsConfig _config;

		private bool _cleanUpRequiered;

		public GatorTreasureFireflyNavigator(SceneObject root, IReelsConfig config, Vector2D startPosition, Vector2D symbolSize, Action disablePanelAction, Action enablePanelAction)
		{
			// _config must be assigned before GetWildPlaceholders runs, because that method reads
			// the reel and line counts from it.
			_config = config;
			_firefly = root.BFSearch<SceneObject>(FireflyName);
			_bg = root.BFSearch<SceneObject>(FireflyBgName);
			// Uses the first BaseSoundSceneObject found under the firefly sound node.
			_sound = root.BFSearch<SceneObject>(FireflySoundName).FindByType<BaseSoundSceneObject>()[0];
			_wildRender = root.BFSearch<SceneObject>(WildIconName);
			_wilds = GetWildPlaceholders(root, startPosition, symbolSize);
			_startPosition = startPosition;
			_symbolSize = symbolSize;
			_disablePanelAction = disablePanelAction;
			_enablePanelAction = enablePanelAction;
		}

		private SceneObject[] GetWildPlaceholders(SceneObject root, Vector2D startPosition, Vector2D symbolSize)
		{
			int count = _config.ReelCount * _config.LineCount;
			SceneObject[] placeholders = new SceneObject[count];
			for (int i = 0; i < _config.ReelCount; i++)
			{
				for (int j = 0; j < _config.LineCount; j++)
				{
					int index = j * _config.ReelCount + i;
					placeholders[index] = root.BFSearch<SceneObject>(string.Format(WildPlaceholderPattern, index));
					if (placeholders[index] != null)
					{
						placeholders[index].Model.Position = startPosition + new Vector2D(symbolSize.X * i, symbolSize.Y * j);
					}
				}
			}
			return placeholders;
		}

		/// <summary>
		/// Returns an EmptyAction when the response has no random wilds or when no wild cell holds
		/// the additional wild icon.
		/// </summary>
		public AbstractIntervalAction CreateFireflyAnimation(SpinResponseEx response)
		{
			AbstractIntervalAction result = new EmptyAction();
			if (!response.RandomWilds)
			{
				return result;
			}
			FireflyPath[] paths = CreatePath(response.WildIconInfo.wildIds, response.ViewReels).ToArray();
			List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
			if (paths.Length > 0)
			{
				_cleanUpRequiered = true;
				actions.Add(CollectPrepareActions());
				actions.AddRange(paths.Select(CollectFlyActions));
				actions.Add(CollectFinishActions());
				result = new SeriesAction(actions);
			}
			return result;
		}

		private IEnumerable<FireflyPath> CreatePath(IEnumerable<int> wildIds, IReadOnlyList<List<int>> viewReels)
		{
			List<List<Point>> groups = new List<List<Point>>();
			groups.Add(new List<Point>());
			groups.Add(new List<Point>());
			foreach (int wildId in wildIds)
			{
				Point position = new Point(wildId % _config.ReelCount, wildId / _config.ReelCount);
				int iconId = viewReels[position.X][position.Y];
				if (iconId == AdditionalWildId)
				{
					groups[wildId % 2].Add(position);
				}
			}
			// The count is captured before the loop, so groups appended for overflow are not
			// visited again. Example: a group of 6 keeps its first 4 points, and a new group after
			// the parity groups receives the other 2.
			int count = groups.Count;
			for (int i = 0; i < count; i++)
			{
				if (groups[i].Count > MaxSubgroupSize)
				{
					int surplus = groups[i].Count - MaxSubgroupSize;
					groups.Add(Enumerable.ToList(Enumerable.Take(Enumerable.Skip(groups[i], MaxSubgroupSize), surplus)));
					groups[i].RemoveRange(MaxSubgroupSize, surplus);
				}
			}
			// Empty groups are dropped, so every FireflyPath gets at least one wild point.
			return Enumerable.ToList(Enumerable.Select(Enumerable.Where(groups, (List<Point> p) => p.Count > 0), (List<Point> p) => new FireflyPath(p, _config.ReelCount, _config.LineCount)));
		}

		/// <summary>
		/// Waits for the background show state's duration so the first flight starts after the
		/// background has appeared.
		/// </summary>
		private AbstractIntervalAction CollectPrepareActions()
		{
			return new SeriesAction(new FuncAction(_disablePanelAction, true), new FuncAction(delegate
			{
				_bg.PostStateMachineEvent(ShowBgState);
			}, true), new EmptyAction().WithDuration(_bg.FindStateDuration(ShowBgState)));
		}

		private AbstractIntervalAction CollectFinishActions()
		{
			return new SeriesAction(new FuncAction(delegate
			{
				_bg.PostStateMachineEvent(HideBgState);
			}, true), new EmptyAction().WithDuration(_bg.FindStateDuration(HideBgState)), new FuncAction(_enablePanelAction, true));
		}

		/// <summary>
		/// The facing state is posted only when X changes, so vertical steps keep the current
		/// direction. At a wild the firefly is turned toward its next step before the reveal pause.
		/// </summary>
		private AbstractIntervalAction CollectFlyActions(FireflyPath fireflyPath)
		{
			List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
			Point previousPoint = fireflyPath.AppearPoint;
			actions.Add(SetFireflyToInitPosition(fireflyPath));
			actions.Add(SetFireflyInitState(fireflyPath));
			int pathIndex = 0;
			foreach (Point point in fireflyPath.Path)
			{
				if (point.X != previousPoint.X)
				{
					actions.Add(ChangeFireflyDirection(point, previousPoint));
				}
				actions.Add(MoveFireflyTo(point));
				if (fireflyPath.WildPoints.Contains(point))
				{
					if (pathIndex < fireflyPath.Path.Count - 1)
					{
						actions.Add(ChangeFireflyDirection(fireflyPath.Path[pathIndex + 1], point));
					}
					actions.Add(ShowWildAction(point));
				}
				previousPoint = point;
				pathIndex++;
			}
			actions.Add(HideFirefly());
			actions.Add(new EmptyAction().WithDuration(NextFireflyDelay));
			return new SeriesAction(actions);
		}

		/// <summary>
		/// With 5 reels, entering at X = -1 gives delta 5 (fly right) and entering at X = 5 gives
		/// -1 (fly left). Entry from the top or bottom edge at any in-grid column gives a delta of
		/// 0 or more (fly right).
		/// </summary>
		private AbstractIntervalAction SetFireflyInitState(FireflyPath path)
		{
			return new FuncAction(delegate
			{
				_firefly.PostStateMachineEvent(GetNextState(_config.ReelCount - path.AppearPoint.X - 1));
			}, true);
		}

		private AbstractIntervalAction SetFireflyToInitPosition(FireflyPath path)
		{
			return new FuncAction(delegate
			{
				_firefly.Model.Position = GetCoords(path.AppearPoint);
			}, true);
		}

		private AbstractIntervalAction ChangeFireflyDirection(Point next, Point current)
		{
			return new FuncAction(delegate
			{
				_firefly.PostStateMachineEvent(GetNextState(next.X - current.X));
			}, true);
		}

		private AbstractIntervalAction MoveFireflyTo(Point point)
		{
			// Linear tween to the cell's coordinates. Border points at -1 or at the reel/line
			// count land one symbol outside the grid.
			return new MoveToPosition(_firefly, GetCoords(point)).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(FireflyFlyDuration);
		}

		private AbstractIntervalAction HideFirefly()
		{
			return new FuncAction(delegate
			{
				_firefly.PostStateMachineEvent(FireflyHideState);
			}, true);
		}

		/// <summary>
		/// A delta of zero, as on a vertical step, yields fly_to_right.
		/// </summary>
		private string GetNextState(int delta)
		{
			if (delta >= 0)
			{
				return FlyRightState;
			}
			return FlyLeftState;
		}

		/// <summary>
		/// Hides the wilds only if an animation was built since the last call. The flag is cleared
		/// when the action is created, not when it runs.
		/// </summary>
		public AbstractIntervalAction CleanUp()
		{
			if (!_cleanUpRequiered)
			{
				return new EmptyAction();
			}
			_cleanUpRequiered = false;
			return new FuncAction(delegate
			{
				for (int i = 0; i < _config.ReelCount; i++)
				{
					for (int j = 0; j < _config.LineCount; j++)
					{
						// Same row-major index as the placeholder names.
						int index = j * _config.ReelCount + i;
						_wilds[index].PostStateMachineEvent(WildPlaceholderHideState);
					}
				}
				_wildRender.PostStateMachineEvent(WildIconHideState);
			}, true);
		}

		private AbstractIntervalAction ShowWildAction(Point point)
		{
			int index = point.Y * _config.ReelCount + point.X;
			return new SeriesAction(new FuncAction(delegate
			{
				// Stopping before playing restarts the sound for each wild, even if the previous
				// reveal is still sounding.
				_sound.Stop();
				_sound.Play();
				_wilds[index].PostStateMachineEvent(WildPlaceholderShowState);
				_wildRender.PostStateMachineEvent(WildIconrShowState);
			}, true), new EmptyAction().WithDuration(WildAppearDuration));
		}

		private Vector2D GetCoords(Point p)
		{
			return _startPosition + new Vector2D(p.X * _symbolSize.X, p.Y * _symbolSize.Y);
		}
	}
}
