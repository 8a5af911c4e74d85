/*
 * Builds the base exception from a message, always passing true as its second argument.
 */
namespace Core.Network
{
    public class NoResponseException : SYDENOR.Common.Network.NoResponseException
    {
        public NoResponseException(string message) : base(message, true)
        {
        }
    }
}
