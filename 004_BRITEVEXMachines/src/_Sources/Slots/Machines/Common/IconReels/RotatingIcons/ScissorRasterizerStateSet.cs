/*
 * Builds one scissor rasterizer context per reel line, each limiting drawing to the screen band of
 * that line's icon row. The constructor only allocates the array; Init fills it from the owner
 * node's world position and scale and from the default projection's plane size, so Init must run
 * before ScissorRasterizerStates is used.
 */
using Evtero;
using Evtero.Components;
using Evtero.Graphics;
using Evtero.Graphics.States;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons
{
    public class ScissorRasterizerStateSet : System.IDisposable
    {
        private readonly int _lineCount;
        private readonly Vector2D _symbolSize;
        private readonly float _inset;
        private readonly RasterizerContext[] _scissorRasterizerContexts;

        public RasterizerContext[] ScissorRasterizerStates
        {
            get { return _scissorRasterizerContexts; }
        }

        public ScissorRasterizerStateSet(int lineCount, Vector2D symbolSize, float inset)
        {
            _lineCount = lineCount;
            _symbolSize = symbolSize;
            _inset = inset;

            _scissorRasterizerContexts = new RasterizerContext[lineCount];
        }

        public void Init(ContainerNode owner)
        {
            // calculate scissors
            var scaleCalculator = new IconReelScaleCalculator(owner);
            float visibleOffset = _inset * scaleCalculator.WorldScaleY;
            float iconSize = _symbolSize.Y * scaleCalculator.WorldScaleY;
            Vector2D position = scaleCalculator.GetWorldPosition(owner);

            var desc = owner.Game.RenderSupport.DefaultProjectionState.Description;
            Size screenSize = new Size((int)desc.Planes.Width, (int)desc.Planes.Height);

            for (int i = 0; i < _lineCount; ++i)
            {
                var scissor = new Rectangle(0,
                    (int)System.Math.Ceiling(position.Y + i * iconSize + visibleOffset),
                    (int)(screenSize.Width * scaleCalculator.ScreenScaleX),
                    (int)(iconSize - visibleOffset));

                var rasterizerContext = new RasterizerContext(owner.Game.RenderSupport.RasterizerStatesManager.GetState(true, true));
                // Each context takes the device's current viewport, so only the scissor differs
                // between lines.
                rasterizerContext.ViewPort = owner.Game.RenderContext.DeviceContext.RasterizerContext.ViewPort;
                rasterizerContext.Scissor = scissor;

                _scissorRasterizerContexts[i] = rasterizerContext;
            }
        }

        public void Dispose()
        {
        }
    }
}
