/*
 * Table view for a GroupTableModel. It keeps each group's cell rectangles in step with the layout
 * and pins group cells inside the viewport and the group's span. After the base geometry update,
 * it caches the rectangles of each group's corner cells and listed cells. VisibleIndexes takes the
 * base list and, for every group overlapping the visible range, clamps that group's cells. Group
 * cells outside the visible range are added, so they are still drawn. Any other model behaves like
 * a plain TableView.
 */
using System;
using System.Collections.Generic;

using Evtero.MVC;
using Index = Evtero.MVC.Index;

namespace Evtero.SceneV2.Widgets
{
    public class GroupTableView : TableView
    {
        private GroupTableModel groupModel;

        public GroupTableView(Game game, MVC.IDataViewBinding binding) : base(game, binding)
        {

        }

        public override MVC.AbstractModel DataModel
        {
            get
            {
                return base.DataModel;
            }
            set
            {
                base.DataModel = value;
                // as yields null for other model types, which turns the group logic off.
                groupModel = value as GroupTableModel;
            }
        }

        protected override void UpdateGeometry()
        {
            base.UpdateGeometry();
            if (groupModel != null)
            {
                IReadOnlyList<DataGroup> groups = groupModel.Groups;
                for (int i = 0; i < groups.Count; i++)
                {
                    groups[i].LeftTopVisualRect = VisualRect(groups[i].LeftTop);
                    groups[i].RightBottomVisualRect = VisualRect(groups[i].RightBottom);
                    // Rebuilt so that IndicesVisualRect[j] matches Indices[j], which
                    // VisibleIndexes relies on.
                    groups[i].IndicesVisualRect.Clear();
                    for (int j = 0; j < groups[i].Indices.Count; j++)
                    {
                        groups[i].IndicesVisualRect.Add(
                            VisualRect(groups[i].Indices[j]));
                    }

                }
            }
        }

        public override List<VisualIndex> VisibleIndexes()
        {
            List<VisualIndex> visList = base.VisibleIndexes();
            if (groupModel != null)
            {
                IReadOnlyList<DataGroup> groups = groupModel.Groups;
                if (visList.Count > 0)
                {
                    // The base list is built row by row from the top-left visible cell, so its
                    // first and last entries bound the visible rows and columns.
                    Index firstIndex = visList[0].Index;
                    Index lastIndex = visList[visList.Count - 1].Index;
                    float xOffset = ContentOffset.X;
                    float yOffset = ContentOffset.Y;
                    int visWidth = Model.size.Width;
                    int visHeight = Model.size.Height;
                    for (int i = 0; i < groups.Count; i++)
                    {
                        DataGroup group = groups[i];
                        // Intersects the group's span with the visible range. Example: visible
                        // rows 5–12 and group rows 0–8 give r1=5 and r2=8, so they overlap.
                        int r1 = Math.Max(firstIndex.Row, group.LeftTop.Row);
                        int r2 = Math.Min(lastIndex.Row, group.RightBottom.Row);
                        int c1 = Math.Max(firstIndex.Column, group.LeftTop.Column);
                        int c2 = Math.Min(lastIndex.Column, group.RightBottom.Column);
                        if (r2 >= r1 && c2 >= c1)
                        {

                            for (int j = 0; j < group.Indices.Count; j++)
                            {
                                Index index = group.Indices[j];
                                if (index.Row >= firstIndex.Row && index.Column >= firstIndex.Column &&
                                    index.Row <= lastIndex.Row && index.Column <= lastIndex.Column)
                                {
                                    // A visible group cell replaces its existing entry with the
                                    // clamped one.
                                    for (int k = 0; k < visList.Count; k++)
                                    {
                                        if (visList[k].Index == index)
                                        {
                                            visList[k] = AlignIndex(visList[k], group, xOffset, yOffset, visWidth, visHeight);
                                            break;
                                        }
                                    }

                                }
                                else
                                {
                                    // A group cell outside the visible range is appended, built
                                    // from its cached rectangle.
                                    Index modelIndex = DataModel.Index(index.Row, index.Column);
                                    visList.Add(AlignIndex(new VisualIndex(modelIndex, group.IndicesVisualRect[j]), group, xOffset, yOffset, visWidth, visHeight));
                                }
                            }
                        }
                    }
                }
            }
            return visList;
        }

        /// <summary>
        /// Clamps first to the viewport in content coordinates, then to the group's span from the
        /// left-top cell's edge to the right-bottom cell's far edge. The group clamp runs last, so
        /// it wins when the two conflict. Example: xOffset 100, a cell at X 40 with width 50, and a
        /// group right edge at 120 move X to 100, then to 70.
        /// </summary>
        protected static VisualIndex AlignIndex(VisualIndex visualIndex, DataGroup group, float xOffset, float yOffset, int visWidth, int visHeight)
        {
            RectangleF leftRect  = group.LeftTopVisualRect;
            RectangleF rightRect = group.RightBottomVisualRect;

            if (visualIndex.VisualRect.X < xOffset)
            {
                visualIndex.VisualRect.X = xOffset;
            }

            if (visualIndex.VisualRect.X + visualIndex.VisualRect.Width > xOffset + visWidth)
            {
                visualIndex.VisualRect.X = xOffset + visWidth - visualIndex.VisualRect.Width;
            }

            if (visualIndex.VisualRect.X < leftRect.X)
            {
                visualIndex.VisualRect.X = leftRect.X;
            }

            if (visualIndex.VisualRect.X + visualIndex.VisualRect.Width > rightRect.X + rightRect.Width)
            {
                visualIndex.VisualRect.X = rightRect.X + rightRect.Width - visualIndex.VisualRect.Width;
            }

            // The vertical axis follows the same two steps.
            if (visualIndex.VisualRect.Y < yOffset)
            {
                visualIndex.VisualRect.Y = yOffset;
            }

            if (visualIndex.VisualRect.Y + visualIndex.VisualRect.Height > yOffset + visHeight)
            {
                visualIndex.VisualRect.Y = yOffset + visHeight - visualIndex.VisualRect.Height;
            }

            if (visualIndex.VisualRect.Y < leftRect.Y)
            {
                visualIndex.VisualRect.Y = leftRect.Y;
            }

            if (visualIndex.VisualRect.Y + visualIndex.VisualRect.Height > rightRect.Y + rightRect.Height)
            {
                visualIndex.VisualRect.Y = rightRect.Y + rightRect.Height - visualIndex.VisualRect.Height;
            }
            return visualIndex;
        }
    }
}
