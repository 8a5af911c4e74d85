using Evtero;

namespace MinigameEngine.Infrastructure.Configuration
{
    /// <summary>The mini game's Templates section: shared Execute states the rounds refer to by name, and shared parameters.</summary>
    public class TemplateConfiguration
    {
        public TemplateConfiguration(XmlNode execute, XmlNode parameters)
        {
            Execute = execute;
            Parameters = parameters;
        }

        public XmlNode Execute { get; private set; }

        public XmlNode Parameters { get; private set; }
    }
}
