/*
 * Contract with one async call that sends the limit-ad-tracking state.
 */
using System.Threading.Tasks;
using EventStreaming;
using Evtero.Ext;

namespace BRITEVEX.Analytics
{
    public interface IPlatformEventStreaming
    {
        Task SendLimitAdTracking();
    }
}
