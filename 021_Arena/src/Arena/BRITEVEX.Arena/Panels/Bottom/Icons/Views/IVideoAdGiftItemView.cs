/*
 * Shows or hides the video ad item in the gift view.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    public interface IVideoAdGiftItemView
    {
        void ShowVideoAdItem();

        void HideVideoAdItem();
    }
}
