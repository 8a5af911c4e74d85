namespace ContentSystem.Scenes
{
    // The content folders scene resources lie in, as the [SceneResource] paths name them ("Login/...", "Popups/...").
    public static class SceneFolder
    {
        public const string Login = "Login/";
        public const string Popups = "Popups/";
    }
}
