/*
 * Registers a canvas factory under a string id and unregisters it by id.
 */
namespace SYDENOR.Common.View.CanvasFactory
{
    public interface ICanvasFactoryRegister
    {
        void RegisterFactoryWithId(string id, ICanvasFactory provider);
        void UnRegisterFactory(string id);
    }
}
