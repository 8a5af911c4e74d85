// Stand-in for the Facebook Android SDK 3.x (Xamarin.Facebook): sessions, Graph requests and dialogs answered by a
// stand-in Facebook (FacebookService). Nobody is logged in: the login screen is left without logging in, unless a
// test's own call (FacebookService.LogIn) logs a user in first.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Java.Util;
using Org.Json;
using Xamarin.Facebook.Model;

namespace Xamarin.Facebook
{
    public enum LoggingBehavior { Requests, IncludeRawResponses, Cache, Insights, AppEvents, DeveloperErrors }
    public enum SessionState { Created, Opening, Opened, OpenedTokenUpdated, ClosedLoginFailed, Closed }
    public enum SessionLoginBehavior { SsoWithFallback }
    public enum AccessTokenSource { FacebookApplicationWeb }
    public enum HttpMethod { Get, Post }

    public static class Settings
    {
        private static readonly HashSet<LoggingBehavior> Behaviors = new HashSet<LoggingBehavior>();
        public static string ApplicationId { get; set; }
        public static bool IsLoggingEnabled { get; set; }
        public static void AddLoggingBehavior(LoggingBehavior behavior) { lock (Behaviors) Behaviors.Add(behavior); }
    }

    /// <summary>The stand-in Facebook: the user logged in on the device (none unless a test logs one in), their tokens and what they posted.</summary>
    public static class FacebookService
    {
        internal sealed class User
        {
            public string Id, Name, FirstName, LastName, Email, Gender;
            public HashSet<string> Declines = new HashSet<string>();
            public HashSet<string> Granted = new HashSet<string>();
            public List<(string id, string name)> Friends = new List<(string, string)>();
        }

        private static User _user;
        private static readonly Dictionary<string, User> Tokens = new Dictionary<string, User>();
        public static readonly List<Bundle> Posts = new List<Bundle>();

        /// <summary>A test's own call: this user is logged in to Facebook on the device and grants what the app asks, but the declined permissions.</summary>
        public static void LogIn(string id, string name, string email = null, string gender = null, IEnumerable<string> declines = null, IEnumerable<(string id, string name)> friends = null)
        {
            var parts = (name ?? string.Empty).Split(' ');
            _user = new User
            {
                Id = id, Name = name, FirstName = parts.First(), LastName = parts.Length > 1 ? parts.Last() : string.Empty, Email = email, Gender = gender,
                Declines = new HashSet<string>(declines ?? Enumerable.Empty<string>()), Friends = (friends ?? Enumerable.Empty<(string, string)>()).ToList(),
            };
        }

        public static void LogOut() { _user = null; lock (Tokens) Tokens.Clear(); lock (Posts) Posts.Clear(); }

        internal static User Current => _user;

        internal static string Grant(User user, IEnumerable<string> permissions)
        {
            foreach (var p in permissions.Where(p => !user.Declines.Contains(p))) user.Granted.Add(p);
            var token = "EAAB" + Guid.NewGuid().ToString("N");
            lock (Tokens) Tokens[token] = user;
            return token;
        }

        internal static User ByToken(string token) { lock (Tokens) return token != null && Tokens.TryGetValue(token, out var u) && u == _user ? u : null; }

        internal static Response Answer(Session session, string path, Bundle parameters, HttpMethod method)
        {
            var user = ByToken(session?.AccessToken);
            if (user == null) return Response.Failed(new FacebookRequestError(190, "OAuthException", "Error validating access token."));
            path = path.TrimStart('/');
            if (method == HttpMethod.Post)
            {
                if (!user.Granted.Contains("publish_actions")) return Response.Failed(new FacebookRequestError(200, "OAuthException", "(#200) The user hasn't authorized the application to perform this action"));
                var post = new Bundle(parameters ?? new Bundle()); post.PutString("path", path);
                lock (Posts) Posts.Add(post);
                return Response.Ok("{\"id\":\"" + user.Id + "_" + Posts.Count + "\"}");
            }
            switch (path)
            {
                case "me":
                    return Response.Ok(new JSONObject().Put("id", user.Id).Put("name", user.Name).Put("first_name", user.FirstName).Put("last_name", user.LastName)
                        .Put("email", user.Email ?? string.Empty).Put("gender", user.Gender ?? string.Empty)
                        .Put("friends", new JSONObject("{\"data\":[],\"summary\":{\"total_count\":" + user.Friends.Count + "}}"))
                        .Put("permissions", new JSONObject(PermissionsJson(user))).ToString());
                case "me/permissions":
                    return Response.Ok(PermissionsJson(user));
                case "me/friends":
                case "me/invitable_friends":
                    if (!user.Granted.Contains("user_friends")) return Response.Failed(new FacebookRequestError(200, "OAuthException", "(#200) Requires user_friends permission"));
                    return Response.Ok("{\"data\":[" + string.Join(",", user.Friends.Select(f => "{\"id\":\"" + f.id + "\",\"name\":\"" + f.name + "\"}")) + "]}");
                default:
                    return Response.Failed(new FacebookRequestError(803, "OAuthException", "(#803) Some of the aliases you requested do not exist: " + path));
            }
        }

        private static string PermissionsJson(User user) =>
            "{\"data\":[" + string.Join(",", user.Granted.Select(p => "{\"permission\":\"" + p + "\",\"status\":\"granted\"}")
                .Concat(user.Declines.Select(p => "{\"permission\":\"" + p + "\",\"status\":\"declined\"}"))) + "]}";
    }

    public class FacebookException : Java.Lang.RuntimeException
    {
        public FacebookException() { }
        public FacebookException(string message) : base(message) { }
    }

    public class FacebookOperationCanceledException : FacebookException
    {
        public FacebookOperationCanceledException(string message) : base(message) { }
    }

    public class FacebookAuthorizationException : FacebookException
    {
        public FacebookAuthorizationException(string message) : base(message) { }
    }

    public class FacebookDialogException : FacebookException
    {
        public int ErrorCode { get; }
    }

    public class FacebookServiceException : FacebookException
    {
        public FacebookRequestError RequestError { get; }
    }

    public class FacebookRequestError : Java.Lang.Object
    {
        public enum Category { AuthenticationRetry, AuthenticationReopenSession, Permission, Server, Throttling, Other, BadRequest, Client }

        public FacebookRequestError(int errorCode, string errorType, string errorMessage) { ErrorCode = errorCode; ErrorType = errorType; ErrorMessage = errorMessage; }
        public int ErrorCode { get; }
        public string ErrorType { get; }
        public string ErrorMessage { get; }

        /// <summary>The SDK's classification of Graph error codes.</summary>
        public Category GetCategory()
        {
            switch (ErrorCode)
            {
                case 1: case 2: return Category.Server;
                case 4: case 17: case 341: return Category.Throttling;
                case 10: return Category.Permission;
                case 102: case 190: return Category.AuthenticationReopenSession;
                default: return ErrorCode >= 200 && ErrorCode < 300 ? Category.Permission : ErrorCode < 0 ? Category.Client : Category.Other;
            }
        }
    }

    public class Response : Java.Lang.Object
    {
        private Response(string raw, FacebookRequestError error) { RawResponse = raw; Error = error; }
        internal static Response Ok(string raw) => new Response(raw, null);
        internal static Response Failed(FacebookRequestError error) => new Response(null, error);
        public string RawResponse { get; }
        public FacebookRequestError Error { get; }
        public IGraphObject GraphObject => RawResponse == null ? null : GraphObjectFactory.Create(new JSONObject(RawResponse));
    }

    public class AccessToken : Java.Lang.Object
    {
        private AccessToken(string token, Date expires, IList<string> permissions) { Token = token; Expires = expires; Permissions = permissions; }
        public string Token { get; }
        public Date Expires { get; }
        public IList<string> Permissions { get; }
        public static AccessToken CreateFromExistingAccessToken(string accessToken, Date expirationTime, Date lastRefreshTime, AccessTokenSource accessTokenSource, IList<string> permissions) =>
            new AccessToken(accessToken, expirationTime, permissions);
    }

    public class Session : Java.Lang.Object
    {
        public interface IStatusCallback : Java.Interop.IJavaObject { void Call(Session session, SessionState state, Java.Lang.Exception exception); }

        private readonly List<IStatusCallback> _callbacks = new List<IStatusCallback>();
        private List<string> _permissions = new List<string>();
        private List<string> _declined = new List<string>();

        private Session() { State = SessionState.Created; }

        public static Session ActiveSession { get; set; }
        public SessionState State { get; private set; }
        public bool IsOpened => State == SessionState.Opened || State == SessionState.OpenedTokenUpdated;
        public string AccessToken { get; private set; }
        public Date ExpirationDate { get; private set; } = new Date(0);
        public IList<string> Permissions => _permissions;
        public IList<string> DeclinedPermissions => _declined;

        public void AddCallback(IStatusCallback callback) { lock (_callbacks) _callbacks.Add(callback); }
        public void RemoveCallback(IStatusCallback callback) { lock (_callbacks) _callbacks.Remove(callback); }

        private void Set(SessionState state, Java.Lang.Exception error = null)
        {
            State = state;
            IStatusCallback[] all;
            lock (_callbacks) all = _callbacks.ToArray();
            foreach (var c in all) c.Call(this, state, error);
        }

        private void Take(FacebookService.User user, string token)
        {
            AccessToken = token;
            ExpirationDate = new Date(DateTimeOffset.UtcNow.AddDays(60).ToUnixTimeMilliseconds());
            _permissions = user.Granted.ToList();
            _declined = user.Declines.ToList();
        }

        /// <summary>Opens with a saved token: valid while its user is still the one logged in.</summary>
        public void Open(AccessToken accessToken, IStatusCallback callback)
        {
            if (callback != null) AddCallback(callback);
            var user = FacebookService.ByToken(accessToken?.Token);
            if (user == null) { AccessToken = null; Set(SessionState.Closed, new FacebookAuthorizationException("Error validating access token.")); return; }
            Take(user, accessToken.Token);
            Set(SessionState.Opened);
        }

        /// <summary>Shows the login screen: nobody logs in unless a user is logged in on the device.</summary>
        public void OpenForRead(OpenRequest request)
        {
            if (request.Callback != null) AddCallback(request.Callback);
            Set(SessionState.Opening);
            var user = FacebookService.Current;
            if (user == null) { Set(SessionState.ClosedLoginFailed, new FacebookOperationCanceledException("Log in attempt aborted.")); return; }
            Take(user, FacebookService.Grant(user, request.Permissions));
            Set(SessionState.Opened);
        }

        public void RequestNewPublishPermissions(NewPermissionsRequest request)
        {
            if (request.Callback != null) AddCallback(request.Callback);
            var user = FacebookService.ByToken(AccessToken);
            if (user == null) { Set(SessionState.ClosedLoginFailed, new FacebookAuthorizationException("Session is not open.")); return; }
            Take(user, FacebookService.Grant(user, request.Permissions));
            Set(SessionState.OpenedTokenUpdated);
        }

        public void RefreshPermissions()
        {
            var user = FacebookService.ByToken(AccessToken);
            if (user == null) { Set(SessionState.Closed, new FacebookAuthorizationException("Error validating access token.")); return; }
            Take(user, AccessToken);
            Set(SessionState.OpenedTokenUpdated);
        }

        public void CloseAndClearTokenInformation()
        {
            AccessToken = null;
            _permissions = new List<string>();
            Set(SessionState.Closed);
        }

        public class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }
            public Session Build() => new Session();
        }

        public class OpenRequest : Java.Lang.Object
        {
            public OpenRequest(Activity activity) { }
            internal IList<string> Permissions { get; private set; } = new List<string>();
            internal IStatusCallback Callback { get; private set; }
            public OpenRequest SetPermissions(IList<string> permissions) { Permissions = permissions; return this; }
            public OpenRequest SetLoginBehavior(SessionLoginBehavior behavior) => this;
            public OpenRequest SetCallback(IStatusCallback callback) { Callback = callback; return this; }
        }

        public class NewPermissionsRequest : Java.Lang.Object
        {
            public NewPermissionsRequest(Activity activity, IList<string> permissions) { Permissions = permissions; }
            internal IList<string> Permissions { get; }
            internal IStatusCallback Callback { get; private set; }
            public NewPermissionsRequest SetCallback(IStatusCallback callback) { Callback = callback; return this; }
        }
    }

    /// <summary>A Graph request, answered by the stand-in Facebook.</summary>
    public class Request : Java.Lang.Object
    {
        public interface ICallback : Java.Interop.IJavaObject { void OnCompleted(Response response); }
        public interface IGraphUserCallback : Java.Interop.IJavaObject { void OnCompleted(IGraphUser user, Response response); }
        public interface IGraphUserListCallback : Java.Interop.IJavaObject { void OnCompleted(IList<IGraphUser> users, Response response); }

        private readonly Session _session;
        private readonly string _path;
        private readonly HttpMethod _method;
        private readonly Action<Response> _done;

        public Request(Session session, string graphPath, Bundle parameters, HttpMethod httpMethod, ICallback callback)
            : this(session, graphPath, parameters, httpMethod, r => callback?.OnCompleted(r)) { }

        private Request(Session session, string graphPath, Bundle parameters, HttpMethod httpMethod, Action<Response> done)
        {
            _session = session; _path = graphPath; _method = httpMethod; _done = done;
            Parameters = parameters ?? new Bundle();
        }

        public Bundle Parameters { get; }

        public void ExecuteAsync() => _done(FacebookService.Answer(_session, _path, Parameters, _method));

        public static Request NewMeRequest(Session session, IGraphUserCallback callback) =>
            new Request(session, "me", null, HttpMethod.Get, r => callback.OnCompleted(r.Error == null ? (IGraphUser)GraphObjectFactory.Create(new JSONObject(r.RawResponse)) : null, r));

        public static Request NewMyFriendsRequest(Session session, IGraphUserListCallback callback) =>
            new Request(session, "me/friends", null, HttpMethod.Get, r => callback.OnCompleted(r.Error == null ? FriendsOf(r) : null, r));

        private static IList<IGraphUser> FriendsOf(Response r)
        {
            var data = new JSONObject(r.RawResponse).GetJSONArray("data");
            return Enumerable.Range(0, data.Length()).Select(i => (IGraphUser)GraphObjectFactory.Create(data.GetJSONObject(i))).ToList();
        }

        public static void ExecuteGraphPathRequestAsync(Session session, string graphPath, ICallback callback) =>
            new Request(session, graphPath, null, HttpMethod.Get, callback).ExecuteAsync();
    }

    public class UiLifecycleHelper : Java.Lang.Object
    {
        private readonly Session.IStatusCallback _callback;
        private readonly List<Widget.FacebookDialog.PendingCall> _pending = new List<Widget.FacebookDialog.PendingCall>();
        public UiLifecycleHelper(Activity activity, Session.IStatusCallback callback) { _callback = callback; }
        public void OnCreate(Bundle savedInstanceState) { if (_callback != null) Session.ActiveSession?.AddCallback(_callback); }
        public void OnResume() { }
        public void OnPause() { }
        public void OnStop() { }
        public void OnDestroy() { if (_callback != null) Session.ActiveSession?.RemoveCallback(_callback); }
        public void OnSaveInstanceState(Bundle outState) { }
        public void OnActivityResult(int requestCode, int resultCode, Intent data) { lock (_pending) _pending.RemoveAll(p => p.RequestCode == requestCode); }
        public void TrackPendingDialogCall(Widget.FacebookDialog.PendingCall pendingCall) { if (pendingCall != null) lock (_pending) _pending.Add(pendingCall); }
    }
}

namespace Xamarin.Facebook.Model
{
    public interface IGraphObject : Java.Interop.IJavaObject
    {
        JSONObject InnerJSONObject { get; }
        void SetProperty(string propertyName, Java.Lang.Object propertyValue);
    }

    public interface IGraphUser : IGraphObject
    {
        string Id { get; }
        string Name { get; }
        string FirstName { get; }
        string LastName { get; }
    }

    public interface IOpenGraphAction : IGraphObject
    {
        bool ExplicitlyShared { get; set; }
    }

    internal sealed class GraphObjectImpl : Java.Lang.Object, IGraphUser, IOpenGraphAction
    {
        public GraphObjectImpl(JSONObject json) { InnerJSONObject = json; }
        public JSONObject InnerJSONObject { get; }
        public string Id => InnerJSONObject.OptString("id", null);
        public string Name => InnerJSONObject.OptString("name", null);
        public string FirstName => InnerJSONObject.OptString("first_name", null);
        public string LastName => InnerJSONObject.OptString("last_name", null);
        public bool ExplicitlyShared { get => InnerJSONObject.OptBoolean("fb:explicitly_shared", false); set => InnerJSONObject.Put("fb:explicitly_shared", value); }
        public void SetProperty(string propertyName, Java.Lang.Object propertyValue) => InnerJSONObject.Put(propertyName, propertyValue?.ToString());
    }

    public static class GraphObjectFactory
    {
        public static IGraphObject Create(JSONObject json) => new GraphObjectImpl(json);
    }

    public static class OpenGraphActionFactory
    {
        public static IOpenGraphAction CreateForPost(string type) => new GraphObjectImpl(new JSONObject().Put("type", type));
    }
}

namespace Xamarin.Facebook.Widget
{
    /// <summary>A Facebook web dialog: Show logs it; nobody acts in it.</summary>
    public class WebDialog : Dialog
    {
        public class CompleteEventArgs : EventArgs
        {
            public FacebookException P1 { get; }
        }

        private readonly string _action;
        private readonly Bundle _parameters;
        internal WebDialog(string action, Bundle parameters) { _action = action; _parameters = parameters; }

        public event EventHandler<CompleteEventArgs> Complete { add { } remove { } }
        public event EventHandler CancelEvent { add { } remove { } }
        protected override string Describe() => "Facebook " + _action + " dialog " + _parameters;

        public abstract class BuilderBase<T> : Java.Lang.Object where T : BuilderBase<T>
        {
            private readonly string _action;
            protected readonly Bundle Values;
            protected BuilderBase(string action, Session session, Bundle parameters) { _action = action; Values = new Bundle(parameters ?? new Bundle()); }
            protected T Put(string key, string value) { if (value != null) Values.PutString(key, value); return (T)this; }
            public WebDialog Build() => new WebDialog(_action, Values);
        }

        public class FeedDialogBuilder : BuilderBase<FeedDialogBuilder>
        {
            public FeedDialogBuilder(Context context, Session session, Bundle parameters) : base("feed", session, parameters) { }
            public FeedDialogBuilder SetName(string v) => Put("name", v);
            public FeedDialogBuilder SetLink(string v) => Put("link", v);
            public FeedDialogBuilder SetPicture(string v) => Put("picture", v);
            public FeedDialogBuilder SetCaption(string v) => Put("caption", v);
            public FeedDialogBuilder SetDescription(string v) => Put("description", v);
            public FeedDialogBuilder SetTo(string v) => Put("to", v);
        }

        public class RequestsDialogBuilder : BuilderBase<RequestsDialogBuilder>
        {
            public RequestsDialogBuilder(Context context, Session session, Bundle parameters) : base("apprequests", session, parameters) { }
        }
    }

    public class FacebookDialog : Java.Lang.Object
    {
        public enum OpenGraphActionDialogFeature { OgActionDialog }

        /// <summary>The share dialog needs the Facebook app, which the stand-in device has not installed.</summary>
        public static bool CanPresentOpenGraphActionDialog(Context context, params OpenGraphActionDialogFeature[] features) => false;

        private FacebookDialog() { }
        public PendingCall Present() => new PendingCall(0);

        public class PendingCall : Java.Lang.Object
        {
            internal PendingCall(int requestCode) { RequestCode = requestCode; }
            public int RequestCode { get; }
        }

        public class OpenGraphActionDialogBuilder : Java.Lang.Object
        {
            public OpenGraphActionDialogBuilder(Activity activity, Model.IOpenGraphAction action, string previewPropertyName) { }
            public FacebookDialog Build() => new FacebookDialog();
        }
    }
}
