/*
 * Two lifetime categories a component can belong to: scene or interface.
 */
namespace Evtero.Scene
{
    public enum ComponentLifeMode
    {
        Scene,
        Interface
    }
}
