namespace BRITEVEX.Arena.Load
{
    // What running the remote resource manager at load left to wait for (RunRemoteResourceManagerExtender): the
    // manager is only started there, its bundles come in the background, so nothing is waited for.
    public enum RemoteResourceManagerLoaded
    {
        None
    }
}
