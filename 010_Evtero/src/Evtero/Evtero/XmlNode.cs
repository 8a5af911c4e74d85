using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Evtero
{
	/// <summary>
	/// An element of an <see cref="Xml"/> document: its child elements and its attributes as text.
	/// </summary>
	public sealed class XmlNode
	{
		private readonly XElement _element;

		internal XmlNode(XElement element)
		{
			_element = element;
		}

		/// <summary>The element's name (without namespace).</summary>
		public string Name
		{
			get { return _element.Name.LocalName; }
		}

		public IEnumerable<XmlNode> Elements()
		{
			return _element.Elements().Select(e => new XmlNode(e));
		}

		public IEnumerable<XmlNode> Elements(string name)
		{
			return _element.Elements(name).Select(e => new XmlNode(e));
		}

		public IEnumerable<XmlNode> Descendants(string name)
		{
			return _element.Descendants(name).Select(e => new XmlNode(e));
		}

		/// <summary>The first child element of that name, or null.</summary>
		public XmlNode Element(string name)
		{
			var element = _element.Element(name);
			return element == null ? null : new XmlNode(element);
		}

		/// <summary>The attribute's text, or null when the element has no such attribute.</summary>
		public string Attribute(string name)
		{
			var attribute = _element.Attribute(name);
			return attribute == null ? null : attribute.Value;
		}
	}
}
