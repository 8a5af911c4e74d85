/*
 * A single topic-name string constant, "SelfTest", without an SM. prefix.
 */
namespace BRITEVEX.SelfTest.API.Events
{
    public static class SelfTestBusTopics
    {
        public const string SelfTest = "SelfTest";
    }
}
