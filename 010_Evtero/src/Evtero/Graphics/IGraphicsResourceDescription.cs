/*
 * Empty marker interface that StatesManager requires of its description structs.
 */
namespace Evtero.Graphics
{
    public interface IGraphicsResourceDescription
    {
    }
}
