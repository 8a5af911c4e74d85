/*
 * Scroll bar contract: show, hide, and follow viewport, content size and position.
 */
namespace Evtero.SceneV2.Widgets
{
    public interface IScrollBar
    {
        void Show();
        void Hide();
        void UpdateSize(Size viewPortSize, Size contentSize);
        void UpdatePosition(Vector2D contentPosition);
    }
}
