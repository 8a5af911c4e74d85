/*
 * Holds an ordered list of points, each with a position and a color, and raises an event with the
 * affected index after each change to the list; Clearing carries no index. Clone copies every
 * item, so the copy shares no item objects with the original, and event handlers are not carried
 * over to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Evtero.Graphics
{
    public class PolylineDataItem
    {
        /// <summary>
        /// A point given without a color gets Color.White.
        /// </summary>
        public PolylineDataItem(Vector2D point) : this(point, Color.White) { }
        public PolylineDataItem(Vector2D point, Color color)
        {
            Point = point;
            Color = color;
        }

        /// <summary>
        /// Returns a new item with the same Point and Color, typed as object; PolylineData.Clone
        /// casts it back.
        /// </summary>
        public object Clone()
        {
            return new PolylineDataItem(this.Point, this.Color);
        }

        /// <summary>
        /// Straight-line distance from this point, computed with Vector2D.Distance.
        /// </summary>
        public float DestinationTo(Vector2D other)
        {
            return Vector2D.Distance(Point, other);
        }
        public float DestinationTo(PolylineDataItem other)
        {
            return DestinationTo(other.Point);
        }

        public Vector2D Point
        {
            get;
            set;
        }

        public Color Color
        {
            get;
            set;
        }
    }

    public partial class PolylineData : IEnumerable
    {
        #region Events

        public event Action<int> ItemChange;
        public event Action<int> ItemInsert;
        public event Action<int> ItemRemove;
        public event Action Clearing;

        #endregion

        private readonly List<PolylineDataItem> _points;

        /// <summary>
        /// Copies the given items into a new list; the item objects themselves are shared with the
        /// caller.
        /// </summary>
        public PolylineData(params PolylineDataItem[] args)
        {
            this._points = new List<PolylineDataItem>(args);
        }
        public PolylineData(IEnumerable<PolylineDataItem> points)
        {
            this._points = new List<PolylineDataItem>(points);
        }

        public IEnumerator GetEnumerator()
        {
            return this._points.GetEnumerator();
        }

        public PolylineDataItem this[int index]
        {
            get
            {
                return this._points[index];
            }
            // Replaces the item, then raises ItemChange with its index if any handler is attached.
            set
            {
                this._points[index] = value;
                if (null != ItemChange)
                    ItemChange(index);
            }
        }

        /// <summary>
        /// ItemInsert reports the new last index, so adding to a list of 3 reports 3.
        /// </summary>
        public void Add(PolylineDataItem item)
        {
            this._points.Add(item);
            if (null != ItemInsert)
                ItemInsert(this._points.Count - 1);
        }

        public void Insert(int index, PolylineDataItem item)
        {
            this._points.Insert(index, item);
            if (null != ItemInsert)
                ItemInsert(index);
        }

        public int IndexOf(PolylineDataItem item)
        {
            return this._points.IndexOf(item);
        }

        /// <summary>
        /// The event fires after removal, so the index then refers to the item that followed the
        /// removed one, if there is one.
        /// </summary>
        public void RemoveAt(int index)
        {
            this._points.RemoveAt(index);
            if (null != ItemRemove)
                ItemRemove(index);
        }

        public void Clear()
        {
            this._points.Clear();
            if (null != Clearing)
                Clearing();
        }

        public int Count
        {
            get
            {
                return this._points.Count;
            }
        }

        public PolylineData Clone()
        {
            PolylineDataItem[] points = new PolylineDataItem[this._points.Count];

            for (int i = 0; i < this._points.Count; ++i)
            {
                points[i] = (PolylineDataItem)this._points[i].Clone();
            }

            return new PolylineData(points);
        }
    }
}
