/*
 * Folder prefixes for scene paths, each ending in a slash so a name can be appended directly, e.g.
 * Popups + "Main" gives "Popups/Main".
 */
namespace ContentSystem.Scenes
{
    public static class SceneFolder
    {
        public const string Login = "Login/";
        public const string Popups = "Popups/";
    }
}
