namespace MinigameEngine.Infrastructure.Configuration
{
    /// <summary>How a dynamic component's items are built: the scene and node to copy, and the id pattern of each copy.</summary>
    public class ComponentCreateConfiguration
    {
        public ComponentCreateConfiguration(string sourceScene, string sourceId, string templateId)
        {
            SourceScene = sourceScene;
            SourceId = sourceId;
            TemplateId = templateId;
        }

        public string SourceScene { get; private set; }

        public string SourceId { get; private set; }

        public string TemplateId { get; private set; }
    }
}
