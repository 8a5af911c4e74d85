/*
 * Gender codes with explicit values: Other 0, Female 1, Male 2.
 */
namespace SYDENOR.Common.SocialNetwork
{
	public enum Gender
	{
		Male = 2,
		Female = 1,
		Other = 0
	}
}
