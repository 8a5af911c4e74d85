namespace MinigameEngine.Infrastructure.Executor.Container
{
    /// <summary>A property an action sets on scene objects: its value (may hold {parameters}) and an optional format.</summary>
    public class ComponentProperty
    {
        public string Value { get; set; }

        public string DataFormat { get; set; }
    }
}
