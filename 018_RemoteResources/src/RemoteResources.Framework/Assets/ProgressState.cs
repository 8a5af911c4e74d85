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
        About,
        // The lobby game icon's names (GameIconView): no state yet, a bundle waiting to be downloaded (the icon shows its
        // download mark), and a bundle coming down (the icon shows its progress).
        // value chosen: no file of the sources gives it
        NotStarted = Undefined,
        Downloading = Pending,
        Installing = Progress,
        // GameDownloadProgressReporter's and GameResourcesController's names: a download held back (the queue's
        // Delayed), and a bundle that is in (Done).
        // value chosen: no file of the sources gives it
        Paused = Delayed,
        Ready = Done,
        Received = Done
    }
}
