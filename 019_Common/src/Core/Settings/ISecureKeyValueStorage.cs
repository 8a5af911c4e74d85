/*
 * Adds no members to the key-value storage contract; it only provides a separate type.
 */
namespace Core.Settings
{
    public interface ISecureKeyValueStorage : IKeyValueStorage
    {
    }
}
