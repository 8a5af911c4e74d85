// Stand-in for the OneConnect account SDK (the company's own sign-in service, its pages shown in the SDK's web view).
// No OneConnect service is reachable here: a page the app opens is logged and closes at once, as if the player closed
// it. Only the members the parts call are here.
using System;
using System.Threading.Tasks;

namespace OneConnect
{
    public interface IOneConnect
    {
        /// <summary>Opens one of the SDK's pages (a deeplink's reset-password page and the like) with its payload.</summary>
        Task OpenCustomPage(string page, string payload);

        /// <summary>Opens the SDK's sign-in page; answers the signed-in player's OneConnect id.</summary>
        Task<OneConnectId> Authenticate();
    }

    /// <summary>A player signed in to OneConnect: the token the game's servers register.</summary>
    public class OneConnectId
    {
        public string Token { get; }
    }

    public class OneConnectStandIn : IOneConnect
    {
        public Task OpenCustomPage(string page, string payload)
        {
            if (string.IsNullOrEmpty(page))
                throw new ArgumentException("page is empty", nameof(page));
            Console.WriteLine("[OneConnect] page " + page + " opened and closed (stand-in)");
            return Task.CompletedTask;
        }

        /// <summary>No OneConnect service is reachable: the sign-in page closes at once, as if the player closed it.</summary>
        public Task<OneConnectId> Authenticate()
        {
            Console.WriteLine("[OneConnect] login page opened and closed (stand-in)");
            return Task.FromException<OneConnectId>(new OneConnect.Exceptions.OneConnectUserCanceledException());
        }
    }
}

namespace OneConnect.Exceptions
{
    public class OneConnectException : Exception
    {
        public OneConnectException(string message) : base(message) { }
    }

    public class OneConnectUserCanceledException : OneConnectException
    {
        public OneConnectUserCanceledException() : base("the player closed the OneConnect page") { }
    }

    public class OneConnectExitCodeException : OneConnectException
    {
        public OneConnectExitCodeException(int exitCode) : base("the OneConnect page ended with code " + exitCode) { }
    }

    public class OneConnectNoInternetException : OneConnectException
    {
        public OneConnectNoInternetException() : base("no connection to OneConnect") { }
    }
}
