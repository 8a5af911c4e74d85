/*
 * Helpers for reading XmlNode trees: gathering named children across many nodes and reading
 * attributes as string, int or float, where null nodes and missing or unparsable values give null
 * or the default.
 */
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

namespace Evtero
{
	public static class XmlExtensions
	{
		public static IEnumerable<XmlNode> Elements(this IEnumerable<XmlNode> nodes, string name)
		{
			return nodes.SelectMany(n => n.Elements(name));
		}

		public static string ReadAttributeAsString(this XmlNode node, string name)
		{
			return node == null ? null : node.Attribute(name);
		}

		public static int ReadAttributeAsInt32(this XmlNode node, string name, int defaultValue)
		{
			int result;
			var value = ReadAttributeAsString(node, name);
			// Parsed with the invariant culture; NumberStyles.Integer allows a sign and
			// surrounding spaces, so " -7 " gives -7 while "1.5" gives the default.
			return value != null && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static float ReadAttributeAsFloat(this XmlNode node, string name, float defaultValue)
		{
			float result;
			var value = ReadAttributeAsString(node, name);
			// NumberStyles.Float accepts a decimal point and exponent but no thousands separator:
			// "1e3" gives 1000, "1,5" the default.
			return value != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}
	}
}
