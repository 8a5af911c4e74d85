namespace SYDENOR.Common.View.CanvasFactory
{
	public class CanvasInitializationInfo
	{
		public CanvasInitializationInfo(int drawOrder, string id)
		{
			DrawOrder = drawOrder;
			Id = id;
		}

		// The other versions' form also names the game the canvas is made for and a flag (false only for the
		// machines' feature top-most layer) that no file of the sources reads: both are kept as given.
		public CanvasInitializationInfo(int drawOrder, string id, Evtero.Game game, bool flag)
			: this(drawOrder, id)
		{
			Game = game;
			Flag = flag;
		}

		public readonly Evtero.Game Game;
		public readonly bool Flag = true;

		public readonly int DrawOrder;
		public readonly string Id;
	}
}
