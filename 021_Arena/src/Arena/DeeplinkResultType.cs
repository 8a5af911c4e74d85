/*
 * Deeplink outcomes; None, the default zero, means nothing to act on.
 */
namespace BRITEVEX.Arena.Arena
{
	public enum DeeplinkResultType
	{
		None,
		CollectFreeSpins,
		OpenGifts,
	}
}
