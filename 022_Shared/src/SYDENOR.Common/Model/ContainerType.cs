namespace SYDENOR.Common.Model
{
    /// <summary>
    /// Describes the container through which the game is running.
    /// Native app (Apple/Android), Fb Canvas, or web.
    /// NOTE: Please use ContainerType class to compare (case sensetive), but use Container enum to describe.
    /// </summary>
    public static class ContainerType
    {
        public const string App = "app";
        public const string FbCanvas = "fbcanvas";
        public const string Web = "web";
        public const string PWA = "pwa";
    }
}
