/*
 * Turns payline configurations into drawable geometry: each line becomes a polyline through the
 * centres of its symbol cells, and every cell and every reel gets a closed rectangle. Build runs
 * BuildLines, BuildSymbolBounds and BuildReelBounds and wraps each result in a PolylineSheet. The
 * base builder reduces each line to its turning points and extends it to its configured start and
 * end X. It then corrects lines from fewest points to most, nudging any segment that overlaps an
 * already placed segment with the same cache key (angle and segment index).
 * MultiDirectionalLineBuilder instead follows CellsMD step by step and offsets each whole line by
 * one value, chosen so that none of its points coincide with points of earlier lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Slots.LineAllocator.Configs;

namespace BRITEVEX.Machines.Slots.LineAllocator.Builders
{
	public class LineBuilder
	{
		/// <summary>
		/// Reel layout: cell size and offset, per-reel vertical offsets in cells, reel and line
		/// counts, and frame, pushpin and slot sizes all come from here.
		/// </summary>
		protected ReelsConfig _reelsConfig;
		/// <summary>
		/// Spacing step for separating lines: the overlap width in CorrectPolylineData and the unit
		/// of every trial shift in both builders.
		/// </summary>
		protected float _lineDistanceFactor;

		/// <summary>
		/// Segments already placed, keyed by (int)(angle*100 + segmentIndex*10000); it lives as
		/// long as the builder, so segments from earlier lines and earlier Build calls are compared
		/// against later ones.
		/// </summary>
		private Dictionary<int, List<Line>> _linesCache;

		public LineBuilder(ReelsConfig reelsConfig, float lineDistanceFactor)
		{
			_linesCache = new Dictionary<int, List<Line>>();

			_reelsConfig = reelsConfig;
			_lineDistanceFactor = lineDistanceFactor;
		}

		public LineModel Build(IEnumerable<InternalLineItemConfig> lineConfig, Size symbolSize)
		{
			var linesData = BuildLines(lineConfig);
			var symbolsData = BuildSymbolBounds(symbolSize);
			// Reel rectangles span every row: the cell pitch times LineCount, minus the gap under
			// the last drawn symbol. With SymbolSize.Y 100, LineCount 3 and symbolSize.Height 90,
			// the height is 300 - 10 = 290, ending at the bottom of the last symbol box.
			var reelBounds = BuildReelBounds(new Size(symbolSize.Width, (int)(_reelsConfig.SymbolSize.Y*_reelsConfig.LineCount - (_reelsConfig.SymbolSize.Y - symbolSize.Height))));

			return new LineModel
			{
				LinesData = new Polyline.PolylineSheet(linesData),
				SymbolsData = new Polyline.PolylineSheet(symbolsData),
				ReelsData = new Polyline.PolylineSheet(reelBounds)
			};
		}

		/// <summary>
		/// Sorts lines by point count before correcting them, so straighter lines claim their place
		/// in the segment cache first and more bent lines are the ones shifted; each tuple keeps
		/// its input index, so the result array stays in input order.
		/// </summary>
		protected virtual Polyline.PolylinePoints[] BuildLines(IEnumerable<InternalLineItemConfig> lineConfig)
		{
			var lines = new List<Tuple<int, Polyline.PolylinePoints>>();
			var configArr = lineConfig.ToArray();

			for (var i = 0; i < configArr.Length; i++)
			{
				var config = configArr[i];
				lines.Add(new Tuple<int, Polyline.PolylinePoints>(i, MakePolylineData(config)));
			}

			var polylineDataComparer = new PolylineDataComparer();
			// List.Sort is not stable, so lines with equal point counts may be corrected in any
			// order.
			lines.Sort(polylineDataComparer);

			var resultCount = lines.Count;
			var result = new Polyline.PolylinePoints[resultCount];

			for (var i = 0; i < resultCount; i++)
			{
				var current = lines[i].Item2;

				CorrectPolylineData(current);
				// Snapping runs on the corrected points, so near-equal coordinates produced by
				// shifting are also evened out.
				RemoveInsignificantDiffs(current);

				result[lines[i].Item1] = current;
			}

			return result;
		}

		/// <summary>
		/// Walks adjacent point pairs and copies a coordinate of one point onto the next when the
		/// two differ by less than 0.01, making nearly vertical or horizontal segments exact. The
		/// loop stops at Length-2, so the final point is never adjusted.
		/// </summary>
		private void RemoveInsignificantDiffs(Polyline.PolylinePoints line)
		{
			for (int i = 0; i < line.Points.Length-2; i++)
			{
				var pnt1 = line.Points[i];
				var pnt2 = line.Points[i+1];

				var x = pnt2.Point.X;
				var y = pnt2.Point.Y;

				if (HasInsignificantDiff(pnt1.Point.X, pnt2.Point.X))
				{
					x = pnt1.Point.X;
				}
				if (HasInsignificantDiff(pnt1.Point.Y, pnt2.Point.Y))
				{
					y = pnt1.Point.Y;
				}

				Vector2D.Set(x, y, ref line.Points[i+1].Point);
			}
		}

		/// <summary>
		/// True only for a nonzero difference below 0.01: 100 and 100.004 qualify, while equal
		/// values, or 100 and 100.02, do not.
		/// </summary>
		private static bool HasInsignificantDiff(float value1, float value2)
		{
			var diff = Math.Abs(value1 - value2);

			return diff < 0.01f && diff > 0f;
		}

		protected Polyline.PolylinePoints[] BuildSymbolBounds(Size symbolSize)
		{
			var reelCount = _reelsConfig.ReelCount;
			var lineCount = _reelsConfig.LineCount;

			var result = new Polyline.PolylinePoints[reelCount * lineCount];

			for (var line = 0; line < lineCount; line++)
			{
				for (var reel = 0; reel < reelCount; reel++)
				{
					var data = MakeSymbolBoundData(reel, line, symbolSize);
					result[line*reelCount + reel] = data;
				}
			}

			return result;
		}

		protected Polyline.PolylinePoints[] BuildReelBounds(Size reelSize)
		{
			var result = new Polyline.PolylinePoints[_reelsConfig.ReelCount];

			for (var i = 0; i < _reelsConfig.ReelCount; i++)
			{
				result[i] = MakeSymbolBoundData(i, 0, reelSize);
			}

			return result;
		}

		protected virtual int GetCellsCount(InternalLineItemConfig lineConfig)
		{
			return lineConfig.Cells.Length;
		}

		/// <summary>
		/// Centre of the cell this line uses on reel reelNumber, moved down by that reel's offset
		/// in cells. With SymbolOffset (10,20), SymbolSize (100,80), ReelOffset[2] = 0.5 and
		/// Cells[2] = 1: X = 10 + 200 + 50 = 260 and Y = 20 + 40 + 80 + 40 = 180.
		/// </summary>
		protected virtual Vector2D GetPotentialPoint(int reelNumber, InternalLineItemConfig lineConfig)
		{
			var result = new Vector2D(_reelsConfig.SymbolOffset.X, _reelsConfig.SymbolOffset.Y + _reelsConfig.ReelOffset[reelNumber] * _reelsConfig.SymbolSize.Y);

			result.X += reelNumber * _reelsConfig.SymbolSize.X + _reelsConfig.SymbolSize.X / 2;
			result.Y += lineConfig.Cells[reelNumber] * _reelsConfig.SymbolSize.Y + _reelsConfig.SymbolSize.Y / 2;

			return result;
		}

		/// <summary>
		/// Closed rectangle of five points, with the first repeated at the end; the corner is the
		/// cell's grid position plus the reel offset, but width and height come from symbolSize,
		/// not the cell pitch.
		/// </summary>
		Polyline.PolylinePoints MakeSymbolBoundData(int reelIndex, int lineIndex, Size symbolSize)
		{
			var points = new List<Polyline.PolylinePoint>();
			var offset = new Vector2D(_reelsConfig.SymbolOffset.X + reelIndex*_reelsConfig.SymbolSize.X, _reelsConfig.SymbolOffset.Y + lineIndex*_reelsConfig.SymbolSize.Y);
			var additionalOffset= _reelsConfig.ReelOffset[reelIndex] * _reelsConfig.SymbolSize.Y;

			points.Add(new Polyline.PolylinePoint(new Vector2D(offset.X, offset.Y + additionalOffset))); // Top Left
			points.Add(new Polyline.PolylinePoint(new Vector2D(offset.X, offset.Y + symbolSize.Height + additionalOffset))); // Bot Left
			points.Add(new Polyline.PolylinePoint(new Vector2D(offset.X + symbolSize.Width, offset.Y + symbolSize.Height + additionalOffset))); // Bot Right
			points.Add(new Polyline.PolylinePoint(new Vector2D(offset.X + symbolSize.Width, offset.Y + additionalOffset))); // Top Right
			points.Add(new Polyline.PolylinePoint(new Vector2D(offset.X, offset.Y + additionalOffset))); // Top Left

			return new Polyline.PolylinePoints(points.ToArray());
		}

		/// <summary>
		/// Places each segment of one line against the segment cache. A segment whose key is new is
		/// stored unchanged; otherwise the line retries up to 10 shifts while it overlaps a cached
		/// segment with the same key. A shift that would move too far from the entry positions
		/// reverts to the current points and stops the search.
		/// </summary>
		void CorrectPolylineData(Polyline.PolylinePoints data)
		{
			var points = data.Points;
			// Snapshot of the entry positions; points itself changes as segments move, because a
			// shared point is both the end of segment i and the start of segment i+1.
			var initialPoints = PolylinePointsExtentions.Clone(data);
			var length = points.Length;

			for (var i = 0; i < length - 1; i++)
			{
				var curLine = new Line(points[i], points[i + 1]);
				int limit = 10;
				var falling = true;
				var factor = 1;
				var newLine = new Line(new Vector2D(curLine.Start.X, curLine.Start.Y),
				                       new Vector2D(curLine.End.X, curLine.End.Y));

				List<Line> cachedLines;
				// Groups segments by index and by angle to two decimals: segment 1 with angle
				// 0.785 gives (int)(78.5 + 10000) = 10078.
				var key = (int)(newLine.Angle * 100 + i * 10000);

				if (!_linesCache.TryGetValue(key, out cachedLines))
				{
					cachedLines = new List<Line>();
					curLine.Start = newLine.Start;
					curLine.End = newLine.End;

					points[i].Point = newLine.Start;
					points[i + 1].Point = newLine.End;

					cachedLines.Add(curLine);
					_linesCache.Add(key, cachedLines);
					continue;
				}

				// Each pass flips falling and grows factor by one, and shifts accumulate on
				// newLine, so before rotation the net offset runs +d, -d, +2d, -2d, +3d and so on,
				// with d = _lineDistanceFactor.
				Again:

				falling = !falling;
				var overlaps = false;

				for (int q = cachedLines.Count, j = 0; j < q; j++)
				{
					var prevLine = cachedLines[j];

					if (newLine.OverlapWith(prevLine, _lineDistanceFactor))
					{
						// The angles of the neighbouring segments set the shift direction at each
						// end; an end segment with no neighbour borrows the angle from its other
						// side.
						var prevStartCornerDiff = 0.0f;
						if (i > 0)
						{
							prevStartCornerDiff = Vector2D.Angle(ref points[i - 1].Point, ref points[i].Point);
						}

						var prevEndCornerDiff = 0.0f;
						if (i < length - 2)
						{
							prevEndCornerDiff = Vector2D.Angle(ref points[i + 1].Point, ref points[i + 2].Point);
						}

						if (Math.Abs(prevStartCornerDiff) < 1e-5f && i == 0)
						{
							prevStartCornerDiff = prevEndCornerDiff;
						}

						if (Math.Abs(prevEndCornerDiff) < 1e-5f && i == length - 2)
						{
							prevEndCornerDiff = prevStartCornerDiff;
						}

						var shift = falling ? -factor * _lineDistanceFactor : factor * _lineDistanceFactor;
						newLine.Shift(new Vector2D(shift, 0), prevStartCornerDiff, prevEndCornerDiff, i == 0, i == length - 2);

						var dist = newLine.Start - initialPoints[i].Point;
						dist = new Vector2D(Math.Abs(dist.X), Math.Abs(dist.Y));

						var dist2 = newLine.End - initialPoints[i + 1].Point;
						dist2 = new Vector2D(Math.Abs(dist2.X), Math.Abs(dist2.Y));

						// For the first and last segments, the vertical drift of either end is
						// limited to half the pushpin height and the end's horizontal drift to
						// half the frame width; inner segments are limited to half the frame size
						// on both axes at both ends.
						if (i == 0 || i == length - 2) // initial and ending lines and pushparts
						{
							if (Math.Abs(dist.Y) >= _reelsConfig.PushpinSize.Height / 2f ||
							    Math.Abs(dist2.Y) >= _reelsConfig.PushpinSize.Height / 2f ||
							    Math.Abs(dist2.X) >= _reelsConfig.FrameSize.Width / 2f)
							{
								// Too far: newLine goes back to the current points and the search
								// stops, so this segment stays where it was.
								newLine.Start = points[i].Point;
								newLine.End = points[i + 1].Point;
								break;
							}
						}
						else if (Math.Abs(dist.X) >= _reelsConfig.FrameSize.Width / 2f ||
						         Math.Abs(dist.Y) >= _reelsConfig.FrameSize.Height / 2f ||
						         Math.Abs(dist2.X) >= _reelsConfig.FrameSize.Width / 2f ||
						         Math.Abs(dist2.Y) >= _reelsConfig.FrameSize.Height / 2f)
						{
							newLine.Start = points[i].Point;
							newLine.End = points[i + 1].Point;
							break;
						}

						// Still within limits: leave the scan and try the next, larger shift.
						overlaps = true;
						break;
					}
				}

				--limit;
				++factor;

				// If the tenth try still overlaps, the last shifted position is kept.
				if (overlaps && limit > 0)
				{
					goto Again;
				}

				curLine.Start = newLine.Start;
				curLine.End = newLine.End;
				points[i].Point = newLine.Start;
				points[i + 1].Point = newLine.End;
				// The placed segment joins the list for its key, so later lines are tested against
				// it.
				cachedLines.Add(curLine);
			}
		}

		/// <summary>
		/// Reduces the line to its turning points, extends it horizontally to StartAt.X and
		/// EndAt.X, and adjusts the ends toward StartAt.Y and EndAt.Y. Needs at least two cells,
		/// since result[1] is read.
		/// </summary>
		private Polyline.PolylinePoints MakePolylineData(InternalLineItemConfig lineConfig)
		{
			var result = new List<Polyline.PolylinePoint>();

			var cellIndex = 0;
			var cellsCount = GetCellsCount(lineConfig);
			Vector2D tempPosition;

			// A cell becomes a point only where the direction changes: for rows [1,1,1,0,0], cells
			// 0, 2 and 3 are kept, and the final cell 4 is added after the loop.
			while (cellIndex < cellsCount - 1) // removing duplicated values with same angle
			{
				tempPosition = GetPotentialPoint(cellIndex, lineConfig);
				var tempPoint = new Polyline.PolylinePoint(tempPosition, lineConfig.Color);

				var nextTempPosition = GetPotentialPoint(cellIndex + 1, lineConfig);
				var angle = Vector2D.Angle(ref tempPoint.Point, ref nextTempPosition);
				var prevAngle = angle;

				do
				{
					if ((++cellIndex) < cellsCount - 1)
					{
						nextTempPosition = GetPotentialPoint(cellIndex + 1, lineConfig);
						prevAngle = angle;
						angle = Vector2D.Angle(ref tempPoint.Point, ref nextTempPosition);
					}
				}
				while (cellIndex < cellsCount - 1 && Math.Abs(prevAngle - angle) < 1e-5f);

				result.Add(tempPoint);
			}

			var pnt = GetPotentialPoint(cellIndex, lineConfig);
			result.Add(new Polyline.PolylinePoint(pnt, lineConfig.Color));

			var firstPoint = result[0];
			var secondPoint = result[1];

			// A horizontal first segment is just stretched to StartAt.X; otherwise a new
			// horizontal lead-in point is inserted at the first point's height.
			if (Math.Abs(Vector2D.Angle(ref firstPoint.Point, ref secondPoint.Point)) < 1e-5f)
			{
				result[0] = new Polyline.PolylinePoint(new Vector2D(lineConfig.StartAt.X, result[0].Point.Y),
				                                       result[0].Color);
			}
			else
			{
				result.Insert(0, new Polyline.PolylinePoint(new Vector2D(lineConfig.StartAt.X, result[0].Point.Y),
				                                            lineConfig.Color));
			}

			var lastPoint = result[result.Count - 2];
			var endPoint = result[result.Count - 1];

			// Same rule at the tail, using EndAt.X.
			if (Math.Abs(Vector2D.Angle(ref lastPoint.Point, ref endPoint.Point)) < 1e-5f)
			{
				result[result.Count - 1] = new Polyline.PolylinePoint(
					new Vector2D(lineConfig.EndAt.X, result[result.Count - 1].Point.Y), result[result.Count - 1].Color);
			}
			else
			{
				result.Add(new Polyline.PolylinePoint(new Vector2D(lineConfig.EndAt.X, result[result.Count - 1].Point.Y),
				                                      lineConfig.Color));
			}


			var line1 = new Line(result[0], result[1]);
			var line2 = new Line(result[result.Count - 2], result[result.Count - 1]);

			// Two points make a straight line; both ends are treated as extreme, so only their Y
			// is moved.
			if (result.Count <= 2)
			{
				var diff = lineConfig.StartAt.Y - result[0].Point.Y;
				var shift = new Vector2D(diff, 0);
				line1.Shift(shift, Convert.ToSingle(Math.PI/2), Convert.ToSingle(Math.PI/2), true, true);
			}
			else
			{
				// process beggining and ending of line

				var dist1 = lineConfig.StartAt.Y - result[0].Point.Y;
				var line1Start = result[1];
				var line1End = result[2];
				var angleLine1 = Vector2D.Angle(ref line1Start.Point, ref line1End.Point);

				// An end more than half the frame height from StartAt.Y gets an explicit turn: the
				// first cell centre is inserted unless it is already next, and the start point
				// jumps to StartAt.Y. A nearer end is shifted by dist1 divided by the sine of the
				// next segment's angle, so dist1 = 20 at a sine of 0.5 gives 40.
				if (Math.Abs(dist1) > _reelsConfig.FrameSize.Height / 2f)
				{
					tempPosition = GetPotentialPoint(0, lineConfig);
					if (!tempPosition.Equals(result[1].Point))
					{
						result.Insert(1, new Polyline.PolylinePoint(tempPosition, lineConfig.Color));
					}

					result[0] = new Polyline.PolylinePoint(new Vector2D(result[0].Point.X, lineConfig.StartAt.Y), result[0].Color);
				}
				else
				{
					var shift = new Vector2D(dist1 / Convert.ToSingle(Math.Sin(angleLine1)), 0);
					line1.Shift(shift, angleLine1, angleLine1, true, false);
				}

				var dist2 = lineConfig.EndAt.Y - result[result.Count - 1].Point.Y;

				var line2Start = result[result.Count - 3];
				var line2End = result[result.Count - 2];
				var angleLine2 = Vector2D.Angle(ref line2Start.Point, ref line2End.Point);

				// Mirror of the start handling, using the last cell and EndAt.Y.
				if (Math.Abs(dist2) > _reelsConfig.FrameSize.Height / 2f)
				{
					tempPosition = GetPotentialPoint(cellsCount - 1, lineConfig);
					if (!tempPosition.Equals(result[result.Count - 2].Point))
					{
						result.Insert(result.Count - 1, new Polyline.PolylinePoint(tempPosition, lineConfig.Color));
					}

					result[result.Count - 1] = new Polyline.PolylinePoint(new Vector2D(result[result.Count - 1].Point.X, lineConfig.EndAt.Y), result[result.Count - 1].Color);
				}
				else
				{
					var shift = new Vector2D(dist2 / Convert.ToSingle(Math.Sin(angleLine2)), 0);
					line2.Shift(shift, angleLine2, angleLine2, false, true);
				}
			}

			return new Polyline.PolylinePoints(result.ToArray());
		}

		/// <summary>
		/// A segment with its endpoints; Angle and Length are computed once in the constructor and
		/// are not updated when Start or End are set, so later tests use the original values.
		/// </summary>
		class Line
		{
			readonly float _angle;
			readonly float _length;
			Polyline.PolylinePoint _startDataItem;
			Polyline.PolylinePoint _endDataItem;

			public Line(Polyline.PolylinePoint start, Polyline.PolylinePoint end)
			{
				_startDataItem = start;
				_endDataItem = end;

				_angle = Vector2D.Angle(ref start.Point, ref end.Point);
				Vector2D.Distance(ref start.Point, ref end.Point, out _length);
			}

			public Line(Vector2D startPoit, Vector2D endPoint)
			{
				_startDataItem = new Polyline.PolylinePoint(startPoit);
				_endDataItem = new Polyline.PolylinePoint(endPoint);

				_angle = Vector2D.Angle(ref _startDataItem.Point, ref _endDataItem.Point);
				Vector2D.Distance(ref _startDataItem.Point, ref _endDataItem.Point, out _length);
			}

			public Vector2D Start
			{
				get { return _startDataItem.Point;}
				set
				{
					_startDataItem.Point.X = value.X;
					_startDataItem.Point.Y = value.Y;
				}
			}

			public Vector2D End
			{
				get { return _endDataItem.Point; }
				set
				{
					_endDataItem.Point.X = value.X;
					_endDataItem.Point.Y = value.Y;
				}
			}

			public float Angle { get { return _angle; } }

			public float Length { get { return _length; } }

			/// <summary>
			/// Overlap needs both closeness and shared extent: other's start lies within width of
			/// this segment's line, and an endpoint of either segment lies on the other.
			/// </summary>
			public bool OverlapWith(Line other, float width)
			{
				return DistanceFrom(other.Start) < width && (IsOwned(other.Start) || IsOwned(other.End) || other.IsOwned(Start) || other.IsOwned(End));
			}

			/// <summary>
			/// Cross product over both lengths is the sine of the angle between the segments;
			/// within ±0.05, about 2.9 degrees, they count as parallel.
			/// </summary>
			public bool CollinearWith(Line other)
			{
				var exteriorProduct = ExteriorProduct(other);
				var relativeValue = exteriorProduct / Length / other.Length;
				return relativeValue < 0.05 && relativeValue > -0.05;
			}

			/// <summary>
			/// A point is owned when it is collinear from Start and lies between the ends, so the
			/// dot product of End-P and Start-P is zero or negative. With Start (0,0) and End
			/// (10,0), P (4,0) gives 6*-4 = -24 and is owned; P (12,0) gives -2*-12 = 24 and is
			/// not.
			/// </summary>
			public bool IsOwned(Vector2D point)
			{

				return CollinearWith(new Line(Start, point)) && (End.X - point.X) * (Start.X - point.X) + (End.Y - point.Y) * (Start.Y - point.Y) <= 0;
			}

			/// <summary>
			/// Perpendicular distance from point to this segment's infinite line: Start (0,0), End
			/// (10,0) and P (3,4) give |10*4 - 0*3| / 10 = 4.
			/// </summary>
			public float DistanceFrom(Vector2D point)
			{
				return Math.Abs(ExteriorProduct(new Line(Start, point)) / Length);
			}

			/// <summary>
			/// Rotates shift by inAngle for the start and by outAngle for the end; when the two
			/// angles have opposite signs, the end's vector is first replaced by (-X, 0). An
			/// extreme end keeps its X and takes only the Y part. Returns the largest absolute X
			/// and Y moved at either end.
			/// </summary>
			public Vector2D Shift(Vector2D shift, float inAngle, float outAngle, bool startIsExtreme, bool endIsExtreme)
			{
				var shiftIn = shift;
				var shiftOut = shift;

				Vector2D.Rotate(ref shiftIn, inAngle, ref shiftIn);

				if (startIsExtreme)
				{
					Start = new Vector2D(Start.X, Start.Y + shiftIn.Y);
				}
				else
				{
					Start = new Vector2D(Start.X + shiftIn.X, Start.Y + shiftIn.Y);
				}

				if (inAngle * outAngle < 0)
				{
					shiftOut = new Vector2D(-shiftOut.X, 0);
				}

				Vector2D.Rotate(ref shiftOut, outAngle, ref shiftOut);

				if (endIsExtreme)
				{
					End = new Vector2D(End.X, End.Y + shiftOut.Y);
				}
				else
				{
					End = new Vector2D(End.X + shiftOut.X, End.Y + shiftOut.Y);
				}

				return new Vector2D(Math.Max(Math.Abs(shiftIn.X), Math.Abs(shiftOut.X)), Math.Max(Math.Abs(shiftIn.Y), Math.Abs(shiftOut.Y)));
			}

			private float ExteriorProduct(Line other)
			{
				return (End.X - Start.X) * (other.End.Y - other.Start.Y) - (End.Y - Start.Y) * (other.End.X - other.Start.X);
			}
		}

		/// <summary>
		/// Orders by point count, fewest first.
		/// </summary>
		class PolylineDataComparer : IComparer<Tuple<int, Polyline.PolylinePoints>>
		{
			public int Compare(Tuple<int, Polyline.PolylinePoints> one, Tuple<int, Polyline.PolylinePoints> another)
			{
				return one.Item2.Points.Length - another.Item2.Points.Length;
			}
		}
	}

	/// <summary>
	/// Builds lines given as an ordered list of (reel, line) steps in CellsMD, so a line may visit
	/// cells in any order; it skips sorting and segment correction and separates lines by one
	/// offset per line.
	/// </summary>
	public class MultiDirectionalLineBuilder : LineBuilder
	{
		/// <summary>
		/// Every point placed during the current BuildLines call; it is cleared at the start of
		/// each call, so lines from earlier calls are not avoided.
		/// </summary>
		private readonly HashSet<Vector2D> _positionsCache = new HashSet<Vector2D>();

		public MultiDirectionalLineBuilder(ReelsConfig reelsConfig, float lineDistanceFactor) : base(reelsConfig, lineDistanceFactor)
		{
		}

		protected override int GetCellsCount(InternalLineItemConfig lineConfig)
		{
			return lineConfig.CellsMD.Length;
		}

		/// <summary>
		/// Same centre formula as the base, but both reel and row come from the step: step
		/// lineStepIndex sits at the centre of cell (GetReel(), GetLine()).
		/// </summary>
		protected override Vector2D GetPotentialPoint(int lineStepIndex, InternalLineItemConfig lineConfig)
		{
			var result = new Vector2D(_reelsConfig.SymbolOffset.X, _reelsConfig.SymbolOffset.Y + _reelsConfig.ReelOffset[lineConfig.CellsMD[lineStepIndex].GetReel()] * _reelsConfig.SymbolSize.Y);

			result.X += lineConfig.CellsMD[lineStepIndex].GetReel() * _reelsConfig.SymbolSize.X + _reelsConfig.SymbolSize.X / 2;
			result.Y += lineConfig.CellsMD[lineStepIndex].GetLine() * _reelsConfig.SymbolSize.Y + _reelsConfig.SymbolSize.Y / 2;

			return result;
		}

		protected override Polyline.PolylinePoints[] BuildLines(IEnumerable<InternalLineItemConfig> lineConfig)
		{
			var lines = new List<Tuple<int, Polyline.PolylinePoints>>();
			_positionsCache.Clear();

			var configArr = lineConfig.ToArray();

			for (var i = 0; i < configArr.Length; i++)
			{
				var config = configArr[i];
				lines.Add(new Tuple<int, Polyline.PolylinePoints>(i, MakePolylineData(config)));
			}
			
			var resultCount = lines.Count;
			var result = new Polyline.PolylinePoints[resultCount];

			for (var i = 0; i < resultCount; i++)
			{
				result[lines[i].Item1] = lines[i].Item2;
			}

			return result;
		}

		/// <summary>
		/// Start point, every step's cell centre and the end point, each offset by the same shift:
		/// cell centres by (s, s), and boundary points along their edge; all are recorded in the
		/// position cache.
		/// </summary>
		private Polyline.PolylinePoints MakePolylineData(InternalLineItemConfig lineConfig)
		{
			var result = new List<Polyline.PolylinePoint>();

			var cellsCount = GetCellsCount(lineConfig);

			var shiftValue = GetShiftValue(lineConfig);
			var startPnt = ShiftBoundaryPoint(lineConfig.StartAt, shiftValue);
			
			result.Add(new Polyline.PolylinePoint(startPnt, lineConfig.Color));
			_positionsCache.Add(startPnt);
			var shiftPnt = new Vector2D(shiftValue, shiftValue);

			for (var i = 0; i < cellsCount; i++)
			{
				var tempPos = GetPotentialPoint(i, lineConfig) + shiftPnt;

				result.Add(new Polyline.PolylinePoint(tempPos, lineConfig.Color));
				_positionsCache.Add(tempPos);
			}

			var endPnt = ShiftBoundaryPoint(lineConfig.EndAt, shiftValue); 
			
			result.Add(new Polyline.PolylinePoint(endPnt, lineConfig.Color));
			_positionsCache.Add(endPnt);

			return new Polyline.PolylinePoints(result.ToArray());
		}

		/// <summary>
		/// Tries candidate shifts 0, +d, -d, +2d, -2d and so on until one stays within the bound
		/// and puts no point of this line on a cached position. dangerBound is 0.35 of the smaller
		/// frame side, so a 200 x 150 frame gives 52.5. A candidate past the bound halves the
		/// coefficient and restarts from 0, so with d = 10 the tries after ±50 become 0, ±5, ±10.
		/// </summary>
		private float GetShiftValue(InternalLineItemConfig config)
		{
			var power = 0;
			var shiftCounter = 0;
			float coefficient = 1;
			var dangerBound = Math.Min(_reelsConfig.FrameSize.Width, _reelsConfig.FrameSize.Height)/2f * 0.7;

			float shift;

			do
			{
				shift = _lineDistanceFactor * power*(shiftCounter%2==0 ? -1 : 1)*coefficient;
				if (shiftCounter % 2 == 0)
				{
					power++;
				}

				shiftCounter++;

				if (Math.Abs(shift) > dangerBound)
				{
					//reducing the shift coeficient if we have checked too many shift variants
					coefficient /= 2;
					power = 0;
					shiftCounter = 0;
				}
			}
			while ( Math.Abs(shift) > dangerBound||
			        _positionsCache.Contains(ShiftBoundaryPoint(config.StartAt, shift)) || 
			        _positionsCache.Contains(ShiftBoundaryPoint(config.EndAt, shift)) ||
			        IsAnyPointOverlaps(config, shift));

			return shift;
		}

		/// <summary>
		/// Exact-match test: HashSet uses Vector2D equality, so only a point landing on exactly the
		/// same coordinates counts as taken.
		/// </summary>
		private bool IsAnyPointOverlaps(InternalLineItemConfig config, float shiftValue)
		{
			var offset = new Vector2D(shiftValue, shiftValue);

			for (int i = 0; i < config.CellsMD.Length; i++)
			{
				var pnt = GetPotentialPoint(i, config) + offset;
				if (_positionsCache.Contains(pnt))
				{
					return true;
				}
			}

			return false;
		}

		private Vector2D ShiftBoundaryPoint(Vector2D point, float shiftValue)
		{
			var offset = GetBoundaryShift(point, shiftValue);

			return point + offset;
		}
		
		/// <summary>
		/// A boundary point strictly between X = 0 and SlotSize.Width lies on a top or bottom edge
		/// and moves along X; one at either side edge moves along Y. With width 600, (0, 120)
		/// shifts by (0, s) and (300, 0) by (s, 0).
		/// </summary>
		private Vector2D GetBoundaryShift(Vector2D point, float shiftValue)
		{
			if (point.X > 0.00001f && Math.Abs(_reelsConfig.SlotSize.Width - point.X) > 0.00001f)
			{
				return new Vector2D(shiftValue, 0);
			}

			return new Vector2D(0, shiftValue);
		}
	}
}
