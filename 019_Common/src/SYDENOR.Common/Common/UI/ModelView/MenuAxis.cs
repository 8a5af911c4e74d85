/*
 * Menu axis values; only VERTICAL is defined, as 1, so default(MenuAxis) is 0 and matches no named
 * member.
 */
namespace SYDENOR.Common.UI.ModelView
{
	public enum MenuAxis
	{
		VERTICAL = 1
	}
}
