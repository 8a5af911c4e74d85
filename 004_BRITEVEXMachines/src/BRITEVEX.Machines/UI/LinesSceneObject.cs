/*
 * Renders each colored polyline as textured quads in one batch. Draw pushes the alpha-blend state
 * and a vertex-color effect and reserves room for QuadCount quads per line. It then adds each
 * line's quads under this node's world transform and pops the states it pushed.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Graphics;
using Evtero.Scene.V3;
using Evtero.Graphics.Effects;
using Evtero.Graphics.Primitives;
using Evtero.Graphics.Batching;
using ReelsEngine.Lines;

using Evtero.Components;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.UI
{
	public class LinesSceneObject : AbstractNode,IReelsLinesObject
	{
		public Texture2D Texture;
		private readonly Effect _effect;

		private const int QuadCount = 10;

        public List<ColoringLine> DrawableLines { get; set; }
		
		public LinesSceneObject(Game game)
			: base(game)
		{
			_effect = new VertexColor(RenderSupport);

			DrawableLines = new List<ColoringLine>();
		}

		public override void Draw(RenderContext renderContext)
		{
			if (DrawableLines == null || DrawableLines.Count == 0)
				return;

			renderContext.BatchStateManager.PushStates(RenderSupport.BlendStatesManager.AlphaBlend, _effect);

			QuadBatch quadBatch = renderContext.VertexBasedQuadBatch;

			// Capacity assumes QuadCount quads per line, so 3 lines reserve 30.
			quadBatch.BeginBatch(Texture, QuadCount*DrawableLines.Count);

            int count = DrawableLines.Count;
            for (int i = 0; i < count; ++i)
			{
                Polyline line = DrawableLines[i].Line;
                // Vertices are read four per quad, so 40 vertices give 10 quads.
                int linesCount = line.Vertices.Length / 4;

				Vector2D position = TransformModel.WorldTransform.Position;
				Vector2D origin = TransformModel.Origin;
				Matrix2D transform = TransformModel.WorldTransform.Transform;

                // The node's own color multiplies the line color, so tinting or fading the node
                // affects every line.
                Color color = DrawableLines[i].Color * TransformModel.Color;

				quadBatch.AddQuads(line.Vertices, linesCount, ref position, ref origin, ref transform, ref color);
			}			
			renderContext.BatchStateManager.PopStates();
		}
	}
}
