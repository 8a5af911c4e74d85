using System.Globalization;
using System.Collections.Generic;
using System.Linq;

namespace Evtero
{
	public static class XmlExtensions
	{
		/// <summary>The child elements of that name of every node in the sequence, in document order.</summary>
		public static IEnumerable<XmlNode> Elements(this IEnumerable<XmlNode> nodes, string name)
		{
			return nodes.SelectMany(n => n.Elements(name));
		}

		/// <summary>The attribute's text; null when the node (a missing element) or the attribute is absent.</summary>
		public static string ReadAttributeAsString(this XmlNode node, string name)
		{
			return node == null ? null : node.Attribute(name);
		}

		/// <summary>The attribute as an integer; defaultValue when the node, the attribute or a number is absent.</summary>
		public static int ReadAttributeAsInt32(this XmlNode node, string name, int defaultValue)
		{
			int result;
			var value = ReadAttributeAsString(node, name);
			return value != null && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		/// <summary>The attribute as a float; defaultValue when the node, the attribute or a number is absent.</summary>
		public static float ReadAttributeAsFloat(this XmlNode node, string name, float defaultValue)
		{
			float result;
			var value = ReadAttributeAsString(node, name);
			return value != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}
	}
}
