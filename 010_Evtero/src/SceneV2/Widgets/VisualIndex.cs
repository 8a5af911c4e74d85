/*
 * Value type pairing an MVC Index with the rectangle where that item is drawn; the constructor
 * only copies both.
 */
using System;
using Evtero.MVC;
using Index = Evtero.MVC.Index;
using Evtero.Scene;

namespace Evtero.SceneV2.Widgets
{
	public struct VisualIndex
	{
		public Index Index;
		public RectangleF VisualRect;
		
		public VisualIndex (Index index, RectangleF rect)
		{
			Index = index;
			VisualRect = rect;
		}
	}
}
