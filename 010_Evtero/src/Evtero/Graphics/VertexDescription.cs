/*
 * Pairs a per-vertex byte stride with its attribute elements; the elements array is stored as
 * passed, not copied.
 */
namespace Evtero.Graphics
{
    public class VertexDescription
    {
        public VertexDescription(int stride, params VertexElement[] elements)
        {
            Stride = stride;
            Elements = elements;
        }

        public int Stride { get; private set; }

        public VertexElement[] Elements { get; private set; }
    }
}
