namespace SYDENOR.Common.Utils
{
	public interface IAesHelper
	{
		byte[] Encode(string text, sbyte[] key);
	}
}
