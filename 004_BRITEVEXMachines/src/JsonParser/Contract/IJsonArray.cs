/*
 * Marker for array tokens that adds nothing to IJsonToken.
 */
namespace JsonParser.Contract
{
    public interface IJsonArray : IJsonToken
    {
    }
}
