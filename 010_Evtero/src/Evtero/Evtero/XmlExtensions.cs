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
	}
}
