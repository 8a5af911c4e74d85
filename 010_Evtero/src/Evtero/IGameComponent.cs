/*
 * Game component contract whose only member is a FastString identifier.
 */
namespace Evtero
{
    public interface IGameComponent
    {
        FastString Id { get; }
    }
}
