namespace SYDENOR.Common.View.CanvasFactory
{
	public class CanvasInitializationInfo
	{
		public CanvasInitializationInfo(int drawOrder, string id)
		{
			DrawOrder = drawOrder;
			Id = id;
		}

		public readonly int DrawOrder;
		public readonly string Id;
	}
}
