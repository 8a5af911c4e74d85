/*
 * Thin adapter that forwards quad vertices to a SpriteBatchManager, drawing them with the texture
 * chosen in BeginBatch.
 */
namespace Evtero.Graphics.Batching
{
	public class QuadBatch
	{
		private readonly SpriteBatchManager _batchManager;
		private Texture2D _texture;

		public QuadBatch(SpriteBatchManager batchManager)
		{
			_batchManager = batchManager;
		}

		public void BeginBatch(Texture2D texture, int quadCount)
		{
			_texture = texture;
		}

		public void AddQuads(VertexPosition2DColorTexture[] vertices, int quadCount, ref Vector2D position, ref Vector2D origin, ref Matrix2D transform, ref Color color)
		{
			// Each quad has four vertices, so quadCount * 4 vertices are drawn. BeginBatch must be
			// called first to set the texture.
			_batchManager.Draw(_texture, position, vertices, quadCount * 4, origin, transform, color);
		}
	}
}
