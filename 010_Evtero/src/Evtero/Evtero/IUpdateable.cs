/*
 * Contract for objects updated with GameTime, each with an enable flag and an update order.
 */
namespace Evtero
{
	public interface IUpdateable
	{
		bool Enabled { get; }

		int UpdateOrder { get; }

		void Update(GameTime time);
	}
}
