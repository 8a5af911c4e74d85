/*
 * Plain float color channels, converted to a ColorF in red, green, blue, alpha order.
 */
namespace Evtero.Content
{
	public class ColorElement
	{
		public float Red { get; set; }

		public float Green { get; set; }

		public float Blue { get; set; }

		public float Alpha { get; set; }

		public ColorF ToColorF()
		{
			return new ColorF(Red, Green, Blue, Alpha);
		}
	}
}
