namespace SYDENOR.Common
{
    /// <summary>
    /// The navigation stack under the name older code uses (SYDENOR.Common); it is the one of SYDENOR.Common.Navigation.
    /// </summary>
    public class NavigationStack : Navigation.NavigationStack
    {
    }
}
