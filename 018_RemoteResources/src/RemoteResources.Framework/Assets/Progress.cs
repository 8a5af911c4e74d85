/*
 * Holds a snapshot of one bundle's progress: its id, fraction and state.
 */
namespace RemoteResources
{
    public class Progress<TId>
    {
        public TId Id { get; set; }

        public float Value { get; set; }

        public ProgressState ProgressState { get; set; }
    }
}
