/*
 * Turns an already parsed JSON dictionary into a PolylineSheet. The constructor deserializes the
 * description once, then maps its lines and their points to PolylineData and PolylineDataItem
 * through nested lazy sequences, and GetPolylineSheet hands out the finished sheet.
 */
using System.Collections.Generic;
using Evtero.JSON;
using Evtero.Graphics;
using System.IO;

namespace Evtero.Content
{
	public class PlylineSheetProvider : IPolylineSheetProvider
	{
		public PolylineSheet sheet;

		public PlylineSheetProvider (Dictionary<string, object> dict)
		{
			var deserializer = new JsonDeserializer (typeof(PolylineSheetDescription));
			var description = (PolylineSheetDescription)deserializer.Deserialize (dict);
			sheet = new PolylineSheet (EnumerableDataFromDescription (description.Lines));
		}

		/// <summary>
		/// Because this is an iterator, each description is converted only while the consumer
		/// enumerates it, and a null Lines array throws at that point rather than here.
		/// </summary>
		protected IEnumerable<PolylineData> EnumerableDataFromDescription(PolylineDataDescription[] descs)
		{
			foreach (var desc in descs) {
				yield return DataFromDescription (desc);
			}
		}

		protected PolylineData DataFromDescription(PolylineDataDescription desc)
		{
			return new PolylineData (EnumerableDataItemFromDescription (desc.Points));
		}

		protected IEnumerable<PolylineDataItem> EnumerableDataItemFromDescription(PolylineItemDescription[] descs)
		{
			foreach (var desc in descs) {
				yield return DataItemFromDescription (desc);
			}
		}

		protected static PolylineDataItem DataItemFromDescription(PolylineItemDescription desc)
		{
			Vector2D point = new Vector2D((float)desc.Point.X, (float)desc.Point.Y);
			Color color = new Color (desc.Color.R, desc.Color.G, desc.Color.B, desc.Color.A);

			return new PolylineDataItem (point, color);
		}

		public PolylineSheet GetPolylineSheet ()
		{
			return sheet;
		}

		public static bool isCompatible(MemoryStream ms){

			// Consumes one byte of ms; ReadByte returns -1 on an empty stream, so an empty stream
			// gives false.
			return ms.ReadByte() == '{';

		}
	}
}
