using Android.Runtime;

namespace Facebook.Android
{
    internal enum FacebookDialogErrorCodes
    {
        /**
         * An unknown error.
         */
        ErrorUnknown = -1,

        /**
         * An authentication error occurred during connection establishment.
         */
        ErrorAuthentication = -4,

        /**
         * An error occurred while trying to authenticate to the proxy server.
         */
        ErrorProxyAuthentication = -5,

        /**
         * An error occurred during socket connection establishment: this may
         * mean the socket timed out, there are connectivity issues, etc.
         */
        ErrorConnect = -6,

        /**
         * An error occurred during network I/O.
         */
        ErrorIo = -7,

        /**
         * The dialog timed out during socket read/write.
         */
        ErrorTimeout = -8,

        /**
         * Too many redirects occurred.
         */
        ErrorRedirectLoop = -9,

        /**
         * An error occurred due to an unsupported URL scheme.
         */
        ErrorUnsupportedScheme = -10,

        /**
         * An error occurred during a connection establishment using an
         * {@link android.net.http.SslError}.
         */
        ErrorFailedSslHandshake = -11,

        /**
         * A bad URL was provided to the dialog for loading.
         */
        ErrorBadUrl = -12,

        /**
         * An error occurred while trying to read/write a local file.
         */
        ErrorFile = -13,

        /**
         * The specified file was not found on the filesystem.
         */
        ErrorFileNotFound = -14,

        /**
         * Too many requests were sent.
         */
        ErrorTooManyRequests = -15,

        /**
         * The host lookup failed.
         */
        ErrorHostLookup = -2,

        /**
         * The type of authorization scheme is not supported.
         */
        ErrorUnsupportedAuthScheme = -3
    }
}
