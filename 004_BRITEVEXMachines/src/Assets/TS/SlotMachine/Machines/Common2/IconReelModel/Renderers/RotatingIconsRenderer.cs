/*
 * Draws a reel window's icons each frame, splitting them into icons that sit still and icons the
 * rotation provider reports as rotating. Icons handed over by UseIcons are drawn directly, except
 * those whose center falls inside the cell of an active rotation. Each rotating cell is then drawn
 * as its leading and trailing icon pair, under a scissor rasterizer state chosen by the cell's
 * line. RenderIcons returns whether anything was drawn, and nothing is drawn until UseIcons has
 * supplied a non-null list. Dispose releases the scissor state set.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Ext;
using Evtero.Graphics;
using Evtero.Graphics.Batching;
using Evtero.Models;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons;
using LinearMatrixUtils = BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.LinearMatrixUtils;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.Renderers
{
    public class RotatingIconsRenderer : IIconsRenderer, IDisposable
    {
        private readonly ControlNode _self;
        private readonly ColorCorrectionModel _imageModel;
        private List<ReelsEngine.IconsInfo> _drawableIcons;
        private Vector2D _symbolSize;
        private Size _slotSize;
        private ScissorRasterizerStateSet _rasterizerStatesSet;
        private readonly IconReelRotationProvider _rotationProvider;

        public RotatingIconsRenderer(
            ControlNode self,
            ColorCorrectionModel imageModel,
            Vector2D symbolSize,
            Size slotSize,
            IconReelRotationProvider rotationProvider,
            float inset)
        {
            _self = self;
            _imageModel = imageModel;
            _drawableIcons = null;
            _symbolSize = symbolSize;
            _slotSize = slotSize;
            // Refreshes the node's transform model before the scissor states are built and
            // initialized from this node.
            _self.CalculateTransformModel(_self.TransformModel);
            // The scissor states are built from the slot height, symbol size and inset; the
            // rotating pass later picks one of them per line index.
            _rasterizerStatesSet = new ScissorRasterizerStateSet(slotSize.Height, symbolSize, inset);

            _rasterizerStatesSet.Init(self);
            _rotationProvider = rotationProvider;
        }

        public bool RenderIcons(Game game, GameTime time, RenderContext renderContext)
        {
            // Until UseIcons supplies a list, the renderer reports that nothing was drawn.
            if(_drawableIcons == null)
            {
                return false;
            }
            // Copied once per frame, so the static filtering and the rotating pass both work from
            // the same set of rotations.
            var rotatingIcons = new List<RotationInfo>(_rotationProvider.EnumerateActiveIcons()); 
            var result = RenderStaticIcons(time, renderContext, _drawableIcons, rotatingIcons);
            if(rotatingIcons.Count > 0)
            {
                RenderRotatingIcons(time, renderContext, rotatingIcons);
                // A frame with any active rotation always counts as drawn, even if every static
                // icon was skipped or failed to draw.
                result = true;
            }
            return result;
        }

        public void UseIcons(List<ReelsEngine.IconsInfo> drawableIcons, IComparer<ReelsEngine.IconsInfo> comparer)
        {
            // The list is kept by reference and sorted in place, so the caller's list is reordered
            // too; the comparer decides draw order.
            this._drawableIcons = drawableIcons;

            if (this._drawableIcons != null && comparer != null)
            {
                _drawableIcons.Sort(comparer);
            }
        }

        private bool RenderStaticIcons(
            GameTime time, 
            RenderContext renderContext, 
            List<ReelsEngine.IconsInfo> drawableIcons, 
            List<RotationInfo> rotatingIcons)
        {
            var result = false;
            // Iterates the field rather than the drawableIcons parameter; when called from
            // RenderIcons both refer to the same list.
            for(int i = 0; i < _drawableIcons.Count; i++)
            {
                // Skipping icons under a rotating cell lets the rotating pair take their place
                // instead of drawing on top of them.
                if (!IsIconRotating(_drawableIcons[i].Position, rotatingIcons))
                {
                    var drawn = IconReelRenderUtils.DrawIcon(time, renderContext, _self, _imageModel, _drawableIcons[i]);
                    result |= drawn;
                }
            }
            return result;
        }

        private void RenderRotatingIcons(GameTime time, RenderContext renderContext, List<RotationInfo> rotatingIcons)
        {
            // Working copy: icons are removed once drawn, so later line passes scan fewer entries
            // and the provider's snapshot stays intact.
            var remainingRotatingIcons = new List<RotationInfo>(rotatingIcons);

            // Re-initialized from the node on every frame that has rotations, so the scissor
            // rectangles use the node's state at draw time.
            _rasterizerStatesSet.Init(_self);
            // The current batch state serves as a template; only its rasterizer is swapped per
            // pass, and each push is matched by the pop after the inner loop.
            var baseState = renderContext.BatchStateManager.PeekStates();
            for (int rasterizerIndex = 0; rasterizerIndex < _rasterizerStatesSet.ScissorRasterizerStates.Length; rasterizerIndex++)
            {
                baseState.RasterizerContext = _rasterizerStatesSet.ScissorRasterizerStates[rasterizerIndex];
                renderContext.BatchStateManager.PushStates(baseState);
                for(int remainingIndex = 0; remainingIndex < remainingRotatingIcons.Count; remainingIndex++)
                {
                    // Only the line is used: an icon is drawn in the pass whose rasterizer index
                    // equals its line, and an icon whose line has no matching state is never
                    // drawn.
                    LinearMatrixUtils.GetPositionFromLinearIndex(remainingRotatingIcons[remainingIndex].LinearIndex, _slotSize.Width, out _, out int line);
                    if(line != rasterizerIndex)
                    {
                        continue;
                    }
                    IconReelRenderUtils.DrawIcon(time, renderContext, _self, _imageModel, remainingRotatingIcons[remainingIndex].Leading);
                    IconReelRenderUtils.DrawIcon(time, renderContext, _self, _imageModel, remainingRotatingIcons[remainingIndex].Trailing);
                    // Removing and then stepping the index back keeps the loop on the element that
                    // shifted into this slot.
                    remainingRotatingIcons.RemoveAt(remainingIndex);
                    remainingIndex--;
                }
                renderContext.BatchStateManager.PopStates();
            }
        }

        private bool IsIconRotating(Vector2D position, List<RotationInfo> rotatingIcons)
        {
            for(var i = 0; i < rotatingIcons.Count; i++)
            {
                if (IsIconInCell(position, rotatingIcons[i].LocalCell))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Example: an icon at (0,0) with a 100x80 symbol has center (50,40); a cell at
        /// (50,0,100,80) contains it because the near edges are inclusive, while a cell at
        /// (0,0,50,80) does not because the far edges are exclusive.
        /// </summary>
        private bool IsIconInCell(Vector2D upperLeft, RectangleF cell)
        {
            var iconCenter = new RectangleF(
                upperLeft.X,
                upperLeft.Y,
                _symbolSize.X,
                _symbolSize.Y).GetMidpoint();
            return iconCenter.X >= cell.X &&
                iconCenter.Y >= cell.Y &&
                iconCenter.X < cell.X + cell.Width &&
                iconCenter.Y < cell.Y + cell.Height;
        }

        #region IDisposable Support

        public void Dispose()
        {
            _rasterizerStatesSet.Dispose();
            _rasterizerStatesSet = null;
        }

        #endregion
    }
}
