/*
 * Names where a component is created from: a source scene, a source element id and a template id,
 * all stored as given.
 */
namespace MinigameEngine.Infrastructure.Configuration
{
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
