/*
 * Read-only data for creating a canvas: its draw order and id, plus an optional game and flag.
 */
namespace SYDENOR.Common.View.CanvasFactory
{
	public class CanvasInitializationInfo
	{
		public CanvasInitializationInfo(int drawOrder, string id)
		{
			DrawOrder = drawOrder;
			Id = id;
		}

		public CanvasInitializationInfo(int drawOrder, string id, Evtero.Game game, bool flag)
			: this(drawOrder, id)
		{
			Game = game;
			Flag = flag;
		}

		public readonly Evtero.Game Game;
		/// <summary>
		/// The field initializer runs before the constructor bodies. The two-argument constructor
		/// therefore leaves Flag true, and the four-argument one overwrites it.
		/// </summary>
		public readonly bool Flag = true;

		public readonly int DrawOrder;
		public readonly string Id;
	}
}
