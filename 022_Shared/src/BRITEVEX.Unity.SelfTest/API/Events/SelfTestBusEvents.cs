/*
 * A single event-name string constant for starting the machine memory test.
 */
namespace BRITEVEX.SelfTest.API.Events
{
    public static class SelftTestBusEvents
    {
        public const string StartMachineMemoryTest = "StartMachineMemoryTest";
    }
}
