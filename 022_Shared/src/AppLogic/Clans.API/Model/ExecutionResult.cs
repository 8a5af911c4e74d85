/*
 * Two-state result where Success is zero, so an unset value reads as Success.
 */
namespace BRITEVEX.Clans.API.Model
{
	public enum ExecutionResult
	{
		Success = 0,
		Error = 1
	}
}
