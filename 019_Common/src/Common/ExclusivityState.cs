namespace SYDENOR.Common
{
	public enum ExclusivityState
	{
		NonExclusive,
		Exclusive,
		SemiExclusive
	}
}
