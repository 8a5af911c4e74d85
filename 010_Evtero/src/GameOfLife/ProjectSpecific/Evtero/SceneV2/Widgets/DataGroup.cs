/*
 * Holds a rectangular group of model indices, given by its top-left and bottom-right corners, plus
 * an explicit list of member indices, alongside rectangles for their on-screen placement.
 */
using System;
using System.Collections.Generic;
using Evtero.Graphics;
using Evtero.MVC;
using Index = Evtero.MVC.Index;

namespace Evtero.SceneV2.Widgets
{
	public class DataGroup
	{
	    private List<Index> indices;
		private Index leftTop;
		private Index rightBottom;
		
	    // group visual data
		internal List<RectangleF> IndicesVisualRect;
		/// <summary>
		/// Both corner rectangles keep their default value until assigned; the constructor sets
		/// neither.
		/// </summary>
		internal RectangleF LeftTopVisualRect;
		internal RectangleF RightBottomVisualRect;
	
		public DataGroup(Index leftTop, Index rightBottom, params Index[] indices)
		{
			this.leftTop = leftTop;
			this.rightBottom = rightBottom;
	        // Copies the params array, so later changes to the caller's array do not reach the
	        // group; passing no extra indices gives an empty list.
	        this.indices = new List<Index>(indices);
	        this.IndicesVisualRect = new List<RectangleF>();
		}
		
		public Index LeftTop{ get{ return this.leftTop; } }
		public Index RightBottom{ get{ return this.rightBottom; } }
	    public IReadOnlyList<Index> Indices { get{ return this.indices; } }
	}
}
