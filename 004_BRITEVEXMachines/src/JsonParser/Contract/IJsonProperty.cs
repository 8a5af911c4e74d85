/*
 * A property's name and its token value.
 */
namespace JsonParser.Contract
{
    public interface IJsonProperty
    {
        string Name { get; }

        IJsonToken Value { get; }
    }
}
