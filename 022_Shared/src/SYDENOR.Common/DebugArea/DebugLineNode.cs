/*
 * Scene node that draws a fixed, coloured line segment between two points. On each draw it builds
 * a polyline from the endpoints and submits its quads to the render context's shared quad batch
 * using the node's world transform. It then lets the base class draw the rest of the node.
 */
using Evtero;
using Evtero.Graphics;
using Evtero.Graphics.Primitives;
using Evtero.Scene.V3;

namespace SYDENOR.Common.DebugArea
{
    public class DebugLineNode : RenderStatesNode
    {
        private readonly Vector2D _from;
        private readonly Vector2D _to;
        private readonly Color _color;

        public DebugLineNode(Game game, Vector2D from, Vector2D to, Color color) : base(game, 0)
        {
            _from = from;
            _to = to;
            _color = color;
        }

        public override void Draw(RenderContext renderContext)
        {
            // Rebuilt on every Draw call, 3.0 wide, with both endpoints in the same colour.
            var line = new Polyline(3.0f, true,
                new Polyline.PolylinePoint(_from, _color),
                new Polyline.PolylinePoint(_to, _color)
            );

            var quadBatch = renderContext.VertexBasedQuadBatch;

            // Four vertices per quad, so the vertex count divided by four gives the number of
            // quads to reserve.
            quadBatch.BeginBatch(null, line.Vertices.Length / 4);

            // Copied to a local because the field is readonly and cannot be passed by ref.
            var color = _color;

            quadBatch.AddQuads(line.Vertices, line.Vertices.Length / 4, ref TransformModel.WorldTransform.Position,
                ref TransformModel.WorldTransform.Origin, ref TransformModel.WorldTransform.Transform, ref color);
            
            base.Draw(renderContext);
        }
    }
}
