/*
 * Lists the kinds of server communicator a builder can make; Common is 0 and so also the enum's
 * default value.
 */
namespace BRITEVEX.Contracts.Api
{
    public enum ServerCommunicatorType
    {
        Common,
        Main,
        Simple,
        ClientApi,
        Coupon,
        Composite
    }
}
