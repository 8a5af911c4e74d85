/*
 * Float rectangle given by its X, Y corner, Width and Height. It offers an overlap test and a
 * routine that turns a transformed local rectangle into axis-aligned world bounds.
 * BoundingRectangle sends each of the four corners through the same steps: subtract the origin,
 * multiply by the matrix, add the position. It then keeps a running minimum and maximum of the
 * results.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtero
{
	[StructLayout(LayoutKind.Sequential)]
	public partial struct RectangleF : IEquatable<RectangleF>
	{
		/// <summary>
		/// Specifies an empty instance.
		/// </summary>
		public static RectangleF Empty
		{
			get { return emptyRectangle; }
		}
	
		public float X;
		public float Y;
		public float Width;
		public float Height;

		public Vector2D Position
		{
			get { return new Vector2D(X, Y); }
		}
		
		public RectangleF(float x, float y, float width, float height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public bool Equals(RectangleF other)
		{
			return X==other.X && Y==other.Y && Width==other.Width && Height==other.Height;
		}
		
		/// <summary>
		/// Check if two rectangles are intersect
		/// </summary>
		public static bool Intersecting(ref RectangleF value1, ref RectangleF value2)
		{
			// x1 and y1 are the larger start coordinates, and the overlap on each axis is the
			// smaller end minus that start. Only a strictly positive overlap on both axes counts,
			// so rectangles that just touch do not intersect. For example, (0,0,10,10) and
			// (10,0,5,5) give a width overlap of 10 - 10 = 0 and return false.
			float x1 = value1.X > value2.X ? value1.X : value2.X;
			float y1 = value1.Y > value2.Y ? value1.Y : value2.Y;
			float end1 = value1.X + value1.Width;
			float end2 = value2.X + value2.Width;
			float overlapWidth = end1 > end2 ? end2 - x1 : end1 - x1;
				if (overlapWidth > 0f)
				{
					end1 = value1.Y + value1.Height;
					end2 = value2.Y + value2.Height;
					float overlapHeight = end1 > end2 ? end2 - y1 : end1 - y1;
					if (overlapHeight > 0.0)
						return true;
				}
				return false;
		}
		
		/// <summary>
		/// Calculate wBoundingRect
		/// </summary>
		public static void BoundingRectangle(Vector2D pos, Vector2D origin, Rectangle boundingRect, Matrix2D transform, out RectangleF wBoundingRect)
		{
			BoundingRectangle(ref pos, ref origin, ref boundingRect, ref transform, out wBoundingRect);
		}
		
		public static void BoundingRectangle(ref Vector2D pos, ref Vector2D origin, ref Rectangle boundingRect, ref Matrix2D transform, out RectangleF wBoundingRect)
		{
			Vector2D tlc = new Vector2D(-origin.X + boundingRect.X,
					-origin.Y + boundingRect.Y);
			Matrix2D.Multiply(ref transform, ref tlc, out tlc);
			Vector2D.Add(ref tlc, ref pos, out tlc);
			
			float minX, minY, maxX, maxY;
			// The first corner seeds both the minimum and the maximum, so the else-if tests on
			// later corners never miss a value: a point below the current minimum cannot also be
			// above the maximum.
			minX = tlc.X;
			minY = tlc.Y;
			maxX = tlc.X;
			maxY = tlc.Y;
			
			Vector2D trc = new Vector2D(-origin.X + boundingRect.X + boundingRect.Width,
									-origin.Y + boundingRect.Y);
			Matrix2D.Multiply(ref transform, ref trc, out trc);
			Vector2D.Add(ref trc, ref pos, out trc);
			if (trc.X < minX)
			{
				minX = trc.X;
			}
			else if (trc.X > maxX)
			{
				maxX =  trc.X;
			}
			if (trc.Y < minY)
			{
				minY = trc.Y;
			}
			else if (trc.Y > maxY)
			{
				maxY =  trc.Y;
			}
			Vector2D brc = new Vector2D(-origin.X + boundingRect.X + boundingRect.Width,
								   -origin.Y + boundingRect.Y + boundingRect.Height);
			Matrix2D.Multiply(ref transform, ref brc, out brc);
			Vector2D.Add(ref brc, ref pos, out brc);
			if (brc.X < minX)
			{
				minX = brc.X;
			}
			else if (brc.X > maxX)
			{
				maxX =  brc.X;
			}
			if (brc.Y < minY)
			{
				minY = brc.Y;
			}
			else if (brc.Y > maxY)
			{
				maxY =  brc.Y;
			}
			Vector2D blc = new Vector2D(-origin.X + boundingRect.X,
									-origin.Y + boundingRect.Y + boundingRect.Height);
			Matrix2D.Multiply(ref transform, ref blc, out blc);
			Vector2D.Add(ref blc, ref pos, out blc);
			
			if (blc.X < minX)
			{
				minX = blc.X;
			}
			else if (blc.X > maxX)
			{
				maxX =  blc.X;
			}
			if (blc.Y < minY)
			{
				minY = blc.Y;
			}
			else if (blc.Y > maxY)
			{
				maxY =  blc.Y;
			}
			
			// Example: an identity transform, pos (5, 5), origin (2, 2) and local rectangle (0, 0,
			// 4, 4) put the corners between (3, 3) and (7, 7), giving (3, 3, 4, 4).
			wBoundingRect.X = minX;
			wBoundingRect.Y = minY;
			wBoundingRect.Width = maxX - minX;
			wBoundingRect.Height = maxY - minY;
		}
		
		/// <summary>
		/// Default instance with all four fields zero; Empty returns a copy of it, so callers
		/// cannot change it through that property.
		/// </summary>
		private static RectangleF emptyRectangle = new RectangleF();
	}
}
