/*
 * Lets an object take over the state of another object of type T through CopyFrom.
 */
namespace Evtero.Collections
{
	public interface ICopyable<T>
	{
		void CopyFrom(T obj);
	}
}
