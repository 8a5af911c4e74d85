/*
 * Exception kinds for the VIP chat service; it has only ErrorOther, with the value 0.
 */
namespace VipChat.Service
{
    public enum ExceptionType
    {
        ErrorOther
    }
}
