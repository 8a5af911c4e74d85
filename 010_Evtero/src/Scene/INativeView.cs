namespace Evtero.Scene
{
    /// <summary>
    /// A platform view (a native control) laid over the game's surface: NativeViewSceneObject keeps it in the place
    /// of its scene object (SetRectangle, in the scene's world coordinates), shows it while initialized, and holds a
    /// reference on it (AddReference/Release) while it is the object's view.
    /// </summary>
    public interface INativeView
    {
        void Initialize();

        void Deinitialize();

        void SetRectangle(RectangleF rectangle);

        void AddReference();

        void Release();
    }
}
