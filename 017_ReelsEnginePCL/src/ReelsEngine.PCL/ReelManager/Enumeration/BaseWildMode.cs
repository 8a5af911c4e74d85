namespace ReelsEngine
{
	public enum BaseWildMode
	{
		// value chosen: no file of the sources gives it
		ThreePlus = 3,
	}
}
