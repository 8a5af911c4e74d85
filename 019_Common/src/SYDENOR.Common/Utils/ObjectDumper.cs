/*
 * Produces a text dump of any object through one shared converter, returning a marker with the
 * type name, or "null", when conversion throws.
 */
using System;

namespace SYDENOR.Common.Utils
{
    public static class ObjectDumper
    {
        static readonly ObjectToStringConverter Converter = new ObjectToStringConverter();

        public static string Dump(object request)
        {
            try
            {
                return Converter.ConvertToString(request);
            }
            catch
            {
                return "!!! Object Dump failed !!! Type: " + (request?.GetType().Name ?? "null");
            }
        }
    }
}
