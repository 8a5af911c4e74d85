/*
 * Non-generic base for producers, so a consumer can accept any producer type.
 */
namespace Evtero.Scene
{
    public interface IContentProducer
    {
    }
}
