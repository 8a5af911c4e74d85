/*
 * A consumer that receives content producers by index through a write-only indexer.
 */
namespace Evtero.Scene
{
    public interface IContentConsumer
    {
        IContentProducer this[int index] { set; }
    }
}
