/*
 * Template section of a mini-game: the raw Execute and Parameters XML nodes, stored unparsed.
 */
using Evtero;

namespace MinigameEngine.Infrastructure.Configuration
{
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
