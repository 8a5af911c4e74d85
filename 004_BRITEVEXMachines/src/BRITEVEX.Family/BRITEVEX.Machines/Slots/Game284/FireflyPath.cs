/*
 * Turns an ordered list of wild cells (X is the reel, Y is the line) into a cell-by-cell walk for
 * a firefly. The walk enters from the nearest point just outside the grid next to the first wild,
 * visits each wild in the given order, and leaves by the outside point nearest the last wild.
 * Outside points sit at -1 or at reelCount/lineCount on one axis. Path is the list of unit steps
 * that joins these stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Game284
{
	internal class FireflyPath
	{
		private const int MinX = -1;

		private const int MinY = -1;

		private readonly int _maxX;

		private readonly int _maxY;

		internal Point AppearPoint
		{
			get;
			private set;
		}

		internal Point DissapearPoint
		{
			get;
			private set;
		}

		internal List<Point> Path
		{
			get;
			private set;
		}

		internal List<Point> WildPoints
		{
			get;
			private set;
		}

		internal FireflyPath(IEnumerable<Point> source, int reelCount, int lineCount)
		{
			_maxX = reelCount;
			_maxY = lineCount;
			// Source must hold at least one point, because an empty list makes WildPoints[0]
			// throw.
			WildPoints = source.ToList();
			AppearPoint = GetNearestBorderPoint(WildPoints[0]);
			DissapearPoint = GetNearestBorderPoint(WildPoints[WildPoints.Count - 1]);
			List<Point> stops = new List<Point>();
			stops.Add(AppearPoint);
			stops.AddRange(WildPoints);
			stops.Add(DissapearPoint);
			Path = new List<Point>();
			// Each leg leaves out its start point and includes its end. Joined legs therefore
			// never repeat a stop, and Path does not contain AppearPoint itself.
			for (int i = 0; i < stops.Count - 1; i++)
			{
				Path.AddRange(GetPathBetweenPoints(stops[i], stops[i + 1]));
			}
		}

		/// <summary>
		/// Each step moves one cell along the axis with the larger remaining distance, and ties go
		/// to Y. Example: from (0,0) to (2,1) it yields (1,0), then (1,1) on the tie, then (2,1).
		/// </summary>
		private IEnumerable<Point> GetPathBetweenPoints(Point source, Point dest)
		{
			List<Point> steps = new List<Point>();
			int x = source.X;
			int y = source.Y;
			int dx = dest.X - x;
			int dy = dest.Y - y;
			while (Math.Abs(dx) + Math.Abs(dy) > 0)
			{
				if (Math.Abs(dx) > Math.Abs(dy))
				{
					x += ((dx <= 0) ? (-1) : 1);
				}
				else
				{
					y += ((dy <= 0) ? (-1) : 1);
				}
				steps.Add(new Point(x, y));
				dx = dest.X - x;
				dy = dest.Y - y;
			}
			return steps;
		}

		/// <summary>
		/// Candidates are the four points one step outside each grid edge in the point's own row or
		/// column, ranked by Manhattan distance. Example with 5 reels and 3 lines, point (1,2): the
		/// distances are 2, 4, 3 and 1, so (1,3) below the grid wins.
		/// </summary>
		private Point GetNearestBorderPoint(Point point)
		{
			List<Point> borderPoints = new List<Point>
			{
				new Point(MinX, point.Y),
				new Point(_maxX, point.Y),
				new Point(point.X, MinY),
				new Point(point.X, _maxY)
			};
			List<int> distances = Enumerable.ToList(Enumerable.Select(borderPoints, (Point p) => Math.Abs(point.X - p.X) + Math.Abs(point.Y - p.Y)));
			int min = Enumerable.Min(distances);
			// A tie, such as (0,0) being 1 away from both (-1,0) and (0,-1), is broken at random
			// among the nearest candidates.
			if (Enumerable.Count(distances, (int p) => p == min) != 1)
			{
				return borderPoints[GetRandomIndex(distances, min)];
			}
			return borderPoints[distances.IndexOf(min)];
		}

		/// <summary>
		/// Collects every index whose distance equals min and picks one of them uniformly.
		/// </summary>
		private int GetRandomIndex(IReadOnlyList<int> distances, int min)
		{
			List<int> nearestIndexes = new List<int>();
			for (int i = 0; i < distances.Count; i++)
			{
				if (distances[i] == min)
				{
					nearestIndexes.Add(i);
				}
			}
			Random random = new Random();
			int index = random.Next(nearestIndexes.Count);
			return nearestIndexes[index];
		}
	}
}
