/*
 * Single-method Load contract, which ISlotComponent extends.
 */
namespace BRITEVEX.Machines.Bind
{
    public interface IResourceLoader
    {
        void Load();
    }
}
