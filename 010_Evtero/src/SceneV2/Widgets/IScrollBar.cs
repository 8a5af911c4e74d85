namespace Evtero.SceneV2.Widgets
{
    /// <summary>A scroll bar of a scroll area: shown while scrolling, told the viewport/content sizes and the content position.</summary>
    public interface IScrollBar
    {
        void Show();
        void Hide();
        void UpdateSize(Size viewPortSize, Size contentSize);
        void UpdatePosition(Vector2D contentPosition);
    }
}
