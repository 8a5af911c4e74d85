/*
 * Async contract that sends an array of byte-array logs with a description and returns a string.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Dev.Logging
{
    public interface ILogSender
    {
        Task<string> SendLogs(byte[][] logs, string description);
    }
}
