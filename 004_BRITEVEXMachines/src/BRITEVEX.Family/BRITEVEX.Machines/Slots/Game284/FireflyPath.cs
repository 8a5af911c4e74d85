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
			WildPoints = source.ToList();
			AppearPoint = GetNearestBorderPoint(WildPoints[0]);
			DissapearPoint = GetNearestBorderPoint(WildPoints[WildPoints.Count - 1]);
			List<Point> list = new List<Point>();
			list.Add(AppearPoint);
			list.AddRange(WildPoints);
			list.Add(DissapearPoint);
			Path = new List<Point>();
			for (int i = 0; i < list.Count - 1; i++)
			{
				Path.AddRange(GetPathBetweenPoints(list[i], list[i + 1]));
			}
		}

		private IEnumerable<Point> GetPathBetweenPoints(Point source, Point dest)
		{
			List<Point> list = new List<Point>();
			int num = source.X;
			int num2 = source.Y;
			int num3 = dest.X - num;
			int num4 = dest.Y - num2;
			while (Math.Abs(num3) + Math.Abs(num4) > 0)
			{
				if (Math.Abs(num3) > Math.Abs(num4))
				{
					num += ((num3 <= 0) ? (-1) : 1);
				}
				else
				{
					num2 += ((num4 <= 0) ? (-1) : 1);
				}
				list.Add(new Point(num, num2));
				num3 = dest.X - num;
				num4 = dest.Y - num2;
			}
			return list;
		}

		private Point GetNearestBorderPoint(Point point)
		{
			List<Point> list = new List<Point>
			{
				new Point(-1, point.Y),
				new Point(_maxX, point.Y),
				new Point(point.X, -1),
				new Point(point.X, _maxY)
			};
			List<Point> list2 = list;
			List<int> list3 = Enumerable.ToList(Enumerable.Select(list2, (Point p) => Math.Abs(point.X - p.X) + Math.Abs(point.Y - p.Y)));
			int min = Enumerable.Min(list3);
			if (Enumerable.Count(list3, (int p) => p == min) != 1)
			{
				return list2[GetRandomIndex(list3, min)];
			}
			return list2[list3.IndexOf(min)];
		}

		private int GetRandomIndex(IReadOnlyList<int> distances, int min)
		{
			List<int> list = new List<int>();
			for (int i = 0; i < distances.Count; i++)
			{
				if (distances[i] == min)
				{
					list.Add(i);
				}
			}
			Random random = new Random();
			int index = random.Next(list.Count);
			return list[index];
		}
	}
}
