/*
 * Contract for a view that can be activated and deactivated.
 */
namespace VipChat.View.Api
{
    public interface ISubView
    {
        void Activate();

        void Deactivate();
    }
}
