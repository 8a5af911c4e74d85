/*
 * Sets the manager area's online flag, name, photo path and status.
 */
namespace VipChat.View.Api
{
    public interface IVipChatManagerArea
    {
        void SetOnline(bool online);

        void SetName(string name);

        void SetPhoto(string path);

        void SetStatus(string status);
    }
}
