/*
 * Vertex with 2D position, colour and texture coordinates, as built for glyph quads by
 * TextRenderer.
 */
using System.Runtime.InteropServices;

namespace Evtero.Graphics
{
    /// <summary>
    /// Sequential layout with Pack = 1 keeps the fields unpadded and in declared order, which
    /// Description relies on: position at byte 0, colour at 8, coordinates at 12, stride 20.
    /// Changing a field means updating these numbers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct VertexPosition2DColorTexture : IVertex
    {
        public Vector2D Position;
        public Color Color;
        public Vector2D TextureCoordinates;

        public static readonly VertexDescription Description = new VertexDescription(20,
            new VertexElement(0, VertexFormat.Vector2D, VertexUsage.Position),
            new VertexElement(8, VertexFormat.Color, VertexUsage.Color),
            new VertexElement(12, VertexFormat.Vector2D, VertexUsage.TextureCoordinate));

        public VertexPosition2DColorTexture(Vector2D position, Color color, Vector2D textureCoordinates)
        {
            Position = position;
            Color = color;
            TextureCoordinates = textureCoordinates;
        }

        public VertexDescription GetDescription()
        {
            return Description;
        }
    }
}
