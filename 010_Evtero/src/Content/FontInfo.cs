namespace Evtero.Content
{
	public class FontInfo
	{
		public string Face { get; set; }

		public int Size { get; set; }

		public bool Bold { get; set; }

		public bool Italic { get; set; }

		public string Charset { get; set; }

		public bool Unicode { get; set; }

		public int StretchHeight { get; set; }

		public bool Smooth { get; set; }

		public int SuperSampling { get; set; }
	}
}
