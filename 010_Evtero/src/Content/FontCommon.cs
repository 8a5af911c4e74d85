namespace Evtero.Content
{
	public class FontCommon
	{
		public int LineHeight { get; set; }

		public int Base { get; set; }

		public int ScaleW { get; set; }

		public int ScaleH { get; set; }

		public int Pages { get; set; }

		public bool Packed { get; set; }
	}
}
