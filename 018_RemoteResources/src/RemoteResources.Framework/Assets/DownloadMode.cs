/*
 * Lists the download modes, with Undefined as the zero default, then Restricted, Limited and
 * Unlimited.
 */
namespace RemoteResources
{
    public enum DownloadMode
    {
        Undefined = 0,
        Restricted = 1,
        Limited = 2,
        Unlimited = 3
    }
}
