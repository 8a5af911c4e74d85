/*
 * Empty marker interface, with no members, used to tag model types.
 */
namespace Evtero.Scene
{
    public interface IModel
    {
    }
}
