namespace Evtero.Graphics.Batching
{
	/// <summary>
	/// Draws quads given as vertices (four a quad, e.g. a <see cref="Polyline"/>'s) into the frame's sprite batch,
	/// placed by a node's world position, origin and transform and tinted by its color.
	/// </summary>
	public class QuadBatch
	{
		private readonly SpriteBatchManager _batchManager;
		private Texture2D _texture;

		public QuadBatch(SpriteBatchManager batchManager)
		{
			_batchManager = batchManager;
		}

		/// <summary>Starts a run of quads drawn with the texture (null: untextured, e.g. vertex-colored lines).</summary>
		public void BeginBatch(Texture2D texture, int quadCount)
		{
			_texture = texture;
		}

		public void AddQuads(VertexPosition2DColorTexture[] vertices, int quadCount, ref Vector2D position, ref Vector2D origin, ref Matrix2D transform, ref Color color)
		{
			_batchManager.Draw(_texture, position, vertices, quadCount * 4, origin, transform, color);
		}
	}
}
