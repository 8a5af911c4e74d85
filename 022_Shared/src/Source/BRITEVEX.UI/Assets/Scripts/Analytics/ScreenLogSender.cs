/*
 * Contract whose only member is a synchronous Send taking no arguments.
 */
namespace BRITEVEX.Shared.Analytics
{
    public interface IScreenLogSender
    {
        void Send();
    }
}
