/*
 * Abstracts a readable and settable 2D position that move actions write into.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public interface IResourcePositionWrapper
    {
        Vector2D Position { get; set; }
    }
}
