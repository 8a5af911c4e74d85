namespace RemoteResources
{
    /// <summary>A resource's download progress as the reporter keeps it: its id, the done part (0..1) and its state.</summary>
    public class Progress<TId>
    {
        public TId Id { get; set; }

        public float Value { get; set; }

        public ProgressState ProgressState { get; set; }
    }
}
