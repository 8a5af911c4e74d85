namespace ReelsEngine
{
	// Update orders of ReelEngine's systems (ReelEngine.ConfigureSystems sets them): an engine that adds systems
	// of its own places them relative to these.
	public enum EngineSystemsOrder
	{
		// the icon animation system runs last, after the reels have moved and been rendered
		Animation = 10000
	}
}
