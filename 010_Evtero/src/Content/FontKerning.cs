namespace Evtero.Content
{
	/// <summary>One "kerning" pair of a bitmap font file (AngelCode BMFont): the advance added between two characters.</summary>
	public class FontKerning
	{
		public int First { get; set; }

		public int Second { get; set; }

		public int Amount { get; set; }
	}
}
