/*
 * Stacks child scene objects along one axis in list order and sizes itself to fit them. Add,
 * Insert, Remove and RemoveAll update both the scene children and the private ordered list. Only
 * Initialize calls Layout here, so callers must call Layout again after changing the children.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Content;
using Evtero.Scene;

namespace SYDENOR.Common.UI.Controls
{
	public class LinearLayout : SceneObject
	{
		public enum Direction
		{
			Horizontal = 0,
			Vertical = 1
		}

		private readonly Direction _direction;
		private readonly List<SceneObject> _childs;

		public int GetChildsCount()
		{
			return _childs.Count;
		}

		public Vector2D GetChildPosition(int i)
		{
			return _childs[i].Model.Position;
		}

		public Size GetChildSize(int i)
		{
			return _childs[i].Model.Size;
		}

		public LinearLayout(Game game, Direction direction) : base(game, null)
		{
			_direction = direction;
			_childs = new List<SceneObject>();
		}

		/// <summary>
		/// Walks the children with a running offset and sets only each child's main-axis position,
		/// leaving the cross axis alone; e.g. horizontal widths 50 and 30 give X values of 0 and
		/// 50. A position already within 0.01 of its target is not reassigned.
		/// </summary>
		public void Layout()
		{
			var p = Vector2D.Zero;

			foreach (var child in _childs)
			{
				if (_direction == Direction.Horizontal)
				{
					if (Math.Abs(child.Model.Position.X - p.X) > 0.01f)
					{
						child.Model.Position = new Vector2D(p.X, child.Model.Position.Y);
					}
					p.X += child.Model.Size.Width;
				}
				else
				{
					if (Math.Abs(child.Model.Position.Y - p.Y) > 0.01f)
					{
						child.Model.Position = new Vector2D(child.Model.Position.X, p.Y);
					}
					p.Y += child.Model.Size.Height;
				}
			}
			if (_childs.Count > 0)
			{
				var s = _childs[_childs.Count - 1];
				// The size comes from the last child alone, as its position plus its size on both
				// axes: horizontal widths 50 and 30 give a width of 80, and the height is that
				// last child's Y plus its height.
				var newSize = new Size((int)s.Model.Position.X + s.Model.Size.Width, (int)s.Model.Position.Y + s.Model.Size.Height);
				if (Model.Size.Width != newSize.Width || Model.Size.Height != newSize.Height)
				{
					Model.Size = newSize;
				}
			}
			else
			{
				if (Model.Size.Width != Size.Empty.Width || Model.Size.Height != Size.Empty.Height)
				{
					Model.Size = Size.Empty;
				}
			}
		}


		public override void Initialize()
		{
			base.Initialize();
			Layout();
		}
		public void Add(SceneObject child)
		{
			AddChild(child);
			_childs.Add(child);
		}
		public void Remove(SceneObject child)
		{
			// Removing a child also disposes it.
			RemoveChild(child, ComponentRemoveMode.Dispose);
			_childs.Remove(child);
		}
		public void Insert(int index, SceneObject child)
		{
			AddChild(child);
			_childs.Insert(index, child);
		}
		public void RemoveAll(ComponentRemoveMode mode = ComponentRemoveMode.Dispose)
		{
			RemoveAllChildren(mode);
			_childs.Clear();
		}
	}
}
