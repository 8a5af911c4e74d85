namespace ReelsEngine
{
	/// <summary>
	/// How many icons high a wild stands, as BaseWildEnumerator takes it.
	/// </summary>
	public enum BaseWildMode
	{
		// value chosen: no file of the first commit gives it (DogShow's wild stands the whole three-icon reel).
		ThreePlus = 3,
	}
}
