using Evtero.Graphics;

namespace Evtero.FreeType
{
	/// <summary>A TrueType/OpenType font file's bytes; each instance is a FreeType face of its own.</summary>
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
