/*
 * Attribute readers for engine XML nodes, with a fallback value for numbers.
 */
using System.Globalization;
using Evtero;

namespace MinigameEngine.Infrastructure.Executor.Extensions
{
    public static class XExtensions
    {
        public static string GetAttributeAsString(this XmlNode element, string name)
        {
            return element.Attribute(name);
        }

        public static double GetAttributeAsDouble(this XmlNode element, string name, double defaultValue)
        {
            var attribute = element.Attribute(name);
            if (attribute == null)
            {
                return defaultValue;
            }

            double result;
            // Parsing uses the invariant culture, so `1.5` reads the same in every locale; missing
            // or unparseable text yields `defaultValue`.
            return double.TryParse(attribute, NumberStyles.Float, CultureInfo.InvariantCulture, out result)
                ? result
                : defaultValue;
        }
    }
}
