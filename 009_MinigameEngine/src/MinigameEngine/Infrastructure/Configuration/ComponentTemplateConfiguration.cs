/*
 * Describes a component template: a value, a count and the scene it comes from, all kept exactly
 * as passed in.
 */
namespace MinigameEngine.Infrastructure.Configuration
{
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
