/*
 * Draws every icon from the list given to UseIcons, in list order, with no handling for rotation.
 * UseIcons keeps the caller's list by reference and, when a comparer is given, sorts it in place
 * to set the draw order. RenderIcons returns false until a non-null list is set; after that it
 * returns true when at least one DrawIcon call reports that it drew.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Graphics;
using Evtero.Models;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.Renderers
{
    public class StaticIconsRenderer : IIconsRenderer
    {
        private readonly ControlNode _self;
        private readonly ColorCorrectionModel _imageModel;
        private List<ReelsEngine.IconsInfo> _drawableIcons;

        public StaticIconsRenderer(ControlNode self, ColorCorrectionModel imageModel)
        {
            _self = self;
            _imageModel = imageModel;
            _drawableIcons = null;
        }

        public void UseIcons(List<ReelsEngine.IconsInfo> drawableIcons, IComparer<ReelsEngine.IconsInfo> comparer)
        {
            this._drawableIcons = drawableIcons;
            if (this._drawableIcons != null && comparer != null)
            {
                _drawableIcons.Sort(comparer);
            }
        }

        public bool RenderIcons(Game game, GameTime time, RenderContext renderSupport)
        {
            if(_drawableIcons == null)
            {
                return false;
            }
            var result = false;
            // Every icon is attempted; a failed draw does not stop the loop and only leaves result
            // unchanged.
            for(int i = 0; i < _drawableIcons.Count; i++)
            {
                var drawn = IconReelRenderUtils.DrawIcon(time, renderSupport, _self, _imageModel, _drawableIcons[i]);
                result |= drawn;
            }
            return result;
        }
    }
}
