namespace Evtero.Content
{
	public class FontKerning
	{
		public int First { get; set; }

		public int Second { get; set; }

		public int Amount { get; set; }
	}
}
