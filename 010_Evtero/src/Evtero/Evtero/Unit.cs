namespace Evtero
{
	/// <summary>
	/// Can be used instead of void type.
	/// </summary>
	public struct Unit
	{
		/// <summary>
		/// Default unit instance.
		/// </summary>
		public static readonly Unit Nothing = new Unit();
	}
}
