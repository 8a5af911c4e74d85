/*
 * Declares a view that shows a 3G or Wi-Fi connected or not-connected state, or nothing.
 */
namespace BRITEVEX.Arena.Arena.Arena
{
	public interface INetworkView
	{
		void Show3GConnected();
		void Show3GNotConnected();
		void ShowWiFiConnected();
		void ShowWiFiNotConnected();
		void ShowEmpty();
	}
}
