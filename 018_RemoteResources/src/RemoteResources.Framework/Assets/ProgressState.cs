/*
 * Lists progress states, where several names share one value: NotStarted is Undefined (0), and
 * Completed, Ready and Received all equal Done (4).
 */
namespace RemoteResources
{
    public enum ProgressState
    {
        Undefined,
        Pending,
        Progress,
        Delayed,
        Done,
        Completed = Done,
        /// <summary>
        /// About follows the Completed alias of Done, so it takes the value 5.
        /// </summary>
        About,
        // value chosen
        NotStarted = Undefined,
        Downloading = Pending,
        Installing = Progress,
        // value chosen
        Paused = Delayed,
        Ready = Done,
        Received = Done
    }
}
