namespace MinigameEngine.Infrastructure.Configuration
{
    /// <summary>A component's Template or PlaceHolder: an id pattern ({0} is the index), how many, and the scene they come from.</summary>
    public class ComponentTemplateConfiguration
    {
        public ComponentTemplateConfiguration(string value, int count, string sourceScene)
        {
            Value = value;
            Count = count;
            SourceScene = sourceScene;
        }

        public string Value { get; private set; }

        public int Count { get; private set; }

        public string SourceScene { get; private set; }
    }
}
