/*
 * Vertex types report their layout through GetDescription.
 */
namespace Evtero.Graphics
{
    public interface IVertex
    {
        VertexDescription GetDescription();
    }
}
