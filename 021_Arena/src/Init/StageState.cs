/*
 * Four stage outcomes stored in a byte, valued zero through three.
 */
namespace BRITEVEX.Arena.Init
{
	internal enum StageState : byte
	{
		StageUp,
		GetUserInfoFailed,
		LoginFailed,
		StageUnavailable,
	}
}
