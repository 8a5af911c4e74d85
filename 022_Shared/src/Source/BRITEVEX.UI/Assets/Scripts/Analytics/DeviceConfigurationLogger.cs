/*
 * Contract with one argument-less, synchronous Send call that returns nothing.
 */
namespace BRITEVEX.Shared.Analytics
{
    public interface IDeviceConfigurationLogger
    {
        void Send();
    }
}
