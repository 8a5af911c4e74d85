/*
 * Loading outcomes; Ok aliases Success, both zero, so defaults read as success.
 */
namespace BRITEVEX.Arena.Load
{
	public enum LoadingResult
	{
		Success,
		ConnectionError,
		ClassicRoomInfoError,
		UnknownError,
		Disposed,
		Ok = Success,
	}
}
