/*
 * Ordering values for engine systems; Animation is set to 10000.
 */
namespace ReelsEngine
{
	public enum EngineSystemsOrder
	{
		Animation = 10000
	}
}
