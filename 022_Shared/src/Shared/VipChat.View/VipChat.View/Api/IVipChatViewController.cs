/*
 * Controller contract with two calls: ActivateChat and DeactivateChat.
 */
namespace VipChat.View.Api
{
    public interface IVipChatViewController
    {
        void ActivateChat();

        void DeactivateChat();
    }
}
