/*
 * Cuts a polyline where it passes inside another polyline by inserting crossing points and
 * painting hidden stretches transparent; each point's color governs the segment that starts at it.
 * Exclude works on a clone of the first line. It finds crossings with Intersection and sorts them.
 * It tracks inside and outside by the parity of a running crossing count, seeded by whether the
 * first point lies in the other line's bounding box.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Graphics;

namespace ReelsEngine.Lines
{
	public class PolylineExcluder
	{
		private const float Epsilon = 1e-05f;
		
		class PointerComparer : IComparer<Vector2D>
		{

			#region IComparer[Point] implementation

			/// <summary>
			/// Orders points by X and then by Y, treating coordinates within Epsilon as equal.
			/// </summary>
			public int Compare(Vector2D one, Vector2D another)
			{
				if (Math.Abs(one.X - another.X) > Epsilon)
				{
					return Math.Sign(one.X - another.X);
				}
				
				if (Math.Abs(one.Y - another.Y) > Epsilon)
				{
					return Math.Sign(one.Y - another.Y);
				}
				return 0;
			}
			#endregion
		}
		
		class PointerQualityComparer : IEqualityComparer<Vector2D>
		{
			public bool Equals(Vector2D one, Vector2D another)
			{
				return one.Equals(another);
			}

			/// <summary>
			/// Consistent with exact Equals, so equal points hash alike.
			/// </summary>
			public int GetHashCode(Vector2D point)
			{
				return point.X.GetHashCode() ^ point.Y.GetHashCode();
			}
		}
		
		private static readonly PointerComparer Comparer = new PointerComparer();
		private static readonly PointerQualityComparer QualityComparer = new PointerQualityComparer();
		
		
		public PolylineData Exclude(PolylineData origFirstLineData, PolylineData secondLineData)
		{
			var firstLineData = origFirstLineData.Clone();
			var defaultColor = firstLineData[0].Color;
			var intersectionCount = 0;
			var rect = BoundingRect(secondLineData);

			// A start inside the box hides the first segment and makes the count odd, so the first
			// crossing found is treated as leaving.
			if (InBounding(firstLineData[0].Point, rect))
			{
				firstLineData[0].Color = Color.Transparent;
				intersectionCount = 1;
			}
				
			// The second-to-last point's color governs the final segment.
			if (InBounding(firstLineData[firstLineData.Count - 1].Point, rect))
			{
				firstLineData[firstLineData.Count - 2].Color = Color.Transparent;
			}
			
			// Each crossing is kept only once per run. A shared vertex of the other line is hit by
			// both of its edges, and the segment resuming at an inserted point touches the same
			// crossing again.
			var uniqueIntersections = new HashSet<Vector2D>(QualityComparer);
			var verticalIntersections = new Dictionary<Vector2D, bool>(QualityComparer);
			
			for (var fromIndex = 0; fromIndex < firstLineData.Count - 1; fromIndex++)
			{
				var intersectIndex = 0;
				var intersections = new List<Vector2D>();
				Vector2D intersec;
				
				for (; intersectIndex < secondLineData.Count - 1; intersectIndex++)
				{
					// Segments that are already hidden are not tested.
					if (!firstLineData[fromIndex].Color.Equals(Color.Transparent) &&
						Intersection(firstLineData[fromIndex].Point, firstLineData[fromIndex+1].Point,
						             secondLineData[intersectIndex].Point, secondLineData[intersectIndex+1].Point, out intersec)
						    && uniqueIntersections.Add(intersec))
					{
						intersections.Add(intersec);
						verticalIntersections.Add(intersec,
							Math.Abs(secondLineData[intersectIndex].Point.X - secondLineData[intersectIndex + 1].Point.X) < Epsilon);
					}
				}
				
				intersections.Sort(Comparer);
				
				//insert intersection to line
				for (var intersectioIndex = 0; intersectioIndex < intersections.Count; intersectioIndex++)
				{
					intersectionCount++;
					var intersection = intersections[intersectioIndex];
					bool isVertical;
					// An even count means leaving the other line. The current point turns
					// transparent and the crossing is inserted with the original color, so drawing
					// resumes from it.
					if (intersectionCount % 2 == 0)
					{
						firstLineData[fromIndex].Color = Color.Transparent;
						if (verticalIntersections.TryGetValue(intersection, out isVertical))
						{
							if (isVertical)
							{
								// ++fromIndex runs before the arguments are built, so fromIndex
								// here names the old next vertex. Its reflection across the
								// crossing's X is added as a transparent point. Each insert
								// advances fromIndex past the added points.
								if (Math.Abs(firstLineData[fromIndex].Point.Y - firstLineData[fromIndex + 1].Point.Y) > Epsilon)
								{
									firstLineData.Insert(++fromIndex, new PolylineDataItem(
										new Vector2D(2f * intersection.X - firstLineData[fromIndex].Point.X, firstLineData[fromIndex].Point.Y),
										Color.Transparent));
								}
							}
							else
							{
								firstLineData.Insert(++fromIndex, new PolylineDataItem(
									new Vector2D(firstLineData[fromIndex].Point.X, 2f * intersection.Y - firstLineData[fromIndex].Point.Y),
									Color.Transparent));
							}
						}
						firstLineData.Insert(++fromIndex, new PolylineDataItem(intersection, defaultColor));

					}
					else
					{
						// An odd count means entering. The crossing is inserted transparent, then
						// the previous vertex is reflected across X for a vertical edge, or across
						// Y otherwise. For example, segment (0,0)-(0,10) crossing a horizontal
						// edge at (0,4) gains (0,4) and (0,8).
						firstLineData.Insert(++fromIndex, new PolylineDataItem(intersection, Color.Transparent));
						if (verticalIntersections.TryGetValue(intersection, out isVertical))
						{
							if (isVertical)
							{
								if (Math.Abs(firstLineData[fromIndex].Point.Y - firstLineData[fromIndex - 1].Point.Y) > Epsilon)
								{
									firstLineData.Insert(++fromIndex, new PolylineDataItem(
										new Vector2D(2f * intersection.X - firstLineData[fromIndex - 2].Point.X, firstLineData[fromIndex - 2].Point.Y),
										Color.Transparent));
								}
							}
							else
							{
								firstLineData.Insert(++fromIndex, new PolylineDataItem(
									new Vector2D(firstLineData[fromIndex - 2].Point.X, 2f * intersection.Y - firstLineData[fromIndex - 2].Point.Y),
									Color.Transparent));
							}
						}
					}

				}
			}
			return firstLineData;
		}
		
		/// <summary>
		/// A parametric test in which mua and mub are positions along A and B, and both in [0,1]
		/// means the segments meet, endpoints included. For example, A (0,0)-(10,0) and B
		/// (4,-5)-(4,5) give denom -100, mua 0.4, mub 0.5 and the point (4,0).
		/// </summary>
		public bool Intersection(Vector2D startA, Vector2D endA, Vector2D startB, Vector2D endB, out Vector2D intersec)
		{
			float denom = (startA.X - endA.X) * (endB.Y - startB.Y) - (startA.Y - endA.Y) * (endB.X - startB.X);
			intersec = new Vector2D();
			
			// Parallel or collinear segments count as not crossing.
			if (Math.Abs(denom) < Epsilon)
			{
				return false;
			}
			
			float numera = (startA.X - startB.X) * (endB.Y - startB.Y) - (startA.Y - startB.Y) * (endB.X - startB.X);
			float numerb = (startA.X - endA.X) * (startA.Y - startB.Y) - (startA.Y - endA.Y) * (startA.X - startB.X);
			
			float mua = numera / denom;
			float mub = numerb / denom;
			
			if (mua >= 0 && mua <= 1 && mub >= 0 && mub <= 1) {
				intersec.X = startA.X + mua * (endA.X - startA.X);
				intersec.Y = startA.Y + mua * (endA.Y - startA.Y);
				return true;
			}
			return false;
		}
		
		
		/// <summary>
		/// Needs at least one point. The rectangle's corner is the minimum X and Y.
		/// </summary>
		public static RectangleF BoundingRect(PolylineData lineData)
		{
			float minX, maxX, minY, maxY;
			minX = maxX = lineData[0].Point.X;
			minY = maxY = lineData[0].Point.Y;
			
			var count = lineData.Count;

			for (int lineIndex = 0; lineIndex < count; lineIndex++)
			{
				if (lineData[lineIndex].Point.X > maxX)
				{
					maxX = lineData[lineIndex].Point.X;
				}
				
				if (lineData[lineIndex].Point.X < minX)
				{
					minX = lineData[lineIndex].Point.X;
				}

				if (lineData[lineIndex].Point.Y > maxY)
				{
					maxY = lineData[lineIndex].Point.Y;
				}
				
				if (lineData[lineIndex].Point.Y < minY)
				{
					minY = lineData[lineIndex].Point.Y;
				}
			}
			return new RectangleF(minX, minY, maxX - minX, maxY - minY);
		}
		
		public static bool InBounding(Vector2D point, RectangleF bounding)
		{
			// Strict comparisons, so a point on the box edge counts as outside.
			return point.X > bounding.X && point.X < bounding.X + bounding.Width &&
				point.Y > bounding.Y && point.Y < bounding.Y + bounding.Height;
		}
		

	}
}
