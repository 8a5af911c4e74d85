/*
 * Subclass of Navigation.NavigationStack that adds nothing.
 */
namespace SYDENOR.Common
{
    public class NavigationStack : Navigation.NavigationStack
    {
    }
}
