namespace BRITEVEX.Arena.Load
{
	public enum LoadingResult
	{
		Success,
		ConnectionError,
		ClassicRoomInfoError,
		UnknownError,
		Disposed,
		// StandRootController's name for a load that finished well
		Ok = Success,
	}
}
