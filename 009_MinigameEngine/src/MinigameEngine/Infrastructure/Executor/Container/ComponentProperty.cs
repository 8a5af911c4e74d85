/*
 * Plain holder pairing a value with its data format.
 */
namespace MinigameEngine.Infrastructure.Executor.Container
{
    public class ComponentProperty
    {
        public string Value { get; set; }

        public string DataFormat { get; set; }
    }
}
