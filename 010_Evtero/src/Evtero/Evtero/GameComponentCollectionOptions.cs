namespace Evtero
{
	public static class GameComponentCollectionOptions
	{
		/// <summary>
		/// Keep the adding order of components with the same update/draw order.
		/// </summary>
		public static bool StableSort = true;
	}
}
