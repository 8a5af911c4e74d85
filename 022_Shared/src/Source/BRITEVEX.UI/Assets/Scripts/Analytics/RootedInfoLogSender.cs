/*
 * Sender contract exposing just one void, argument-less Send method.
 */
namespace BRITEVEX.Shared.Analytics
{
    public interface IRootedInfoLogSender
    {
        void Send();
    }
}
