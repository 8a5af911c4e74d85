/*
 * One vertex attribute: its byte offset within a vertex, its data format and what it is used for.
 */
namespace Evtero.Graphics
{
    public struct VertexElement
    {
        public int Offset;
        public VertexFormat Format;
        public VertexUsage Usage;

        public VertexElement(int offset, VertexFormat format, VertexUsage usage)
        {
            Offset = offset;
            Format = format;
            Usage = usage;
        }
    }
}
