/*
 * Holds raw font bytes and gives each GetInstance caller a new FreeTypeFont built from those same
 * bytes.
 */
using Evtero.Graphics;

namespace Evtero.FreeType
{
	public class FreeTypeResource : TTFResource
	{
		private readonly byte[] _data;

		public FreeTypeResource(byte[] data)
		{
			_data = data;
		}

		public override ITTFFont GetInstance()
		{
			return new FreeTypeFont(_data);
		}
	}
}
