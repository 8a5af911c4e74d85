namespace ReelsEngine
{
	public enum BaseWildMode
	{
		// value chosen: no file of the first commit gives it
		ThreePlus = 3,
	}
}
