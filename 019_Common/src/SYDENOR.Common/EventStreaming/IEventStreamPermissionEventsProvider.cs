/*
 * Builds the three permission-request events, shown, approved and declined, each from the
 * permissions and their source.
 */
namespace SYDENOR.Common.EventStreaming
{
    public interface IEventStreamPermissionEventsProvider
    {
        EventStreamEvent CreatePermissionRequestShowEvent(string permissions, string source);

        EventStreamEvent CreatePermissionRequestApproveEvent(string permissions, string source);

        EventStreamEvent CreatePermissionRequestDeclineEvent(string permissions, string source);
    }
}
