namespace Evtero.Collections
{
	/// <summary>
	/// An object that takes over the contents of another of its kind.
	/// </summary>
	public interface ICopyable<T>
	{
		void CopyFrom(T obj);
	}
}
