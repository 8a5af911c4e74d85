using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Java.Text;
using Java.Util;

using Android.App;
using Android.Content;
using Android.OS;

using Xamarin.Facebook;
using Xamarin.Facebook.Widget;
using Xamarin.Facebook.Model;

using Facebook.Common;
using Facebook.Common.Model;
using Facebook.Common.DTO;
using Facebook.Common.Exceptions;

using Facebook.Android.Callbacks;


namespace Facebook.Android
{
  public class AndroidFacebook : IFacebook
  {
    private readonly Activity _activity;
    private readonly ISharedPreferences _sharedPrefs;
    private readonly Java.Text.DateFormat _dateFormat = new SimpleDateFormat("MMddyyHHmmss");

    private UiLifecycleHelper _uiHelper;
    private readonly string _appId;
    private readonly string _appNamespace;
    private readonly TimeSpan _timeout;

    private string[] _currentPermissions;

    private bool _ogDialogPending;

    public AndroidFacebook(Activity activity, IActivityLifecycle lifecycle, string appId, string appNamespace, TimeSpan timeout)
    {
      SubscribeOnLifecycle(activity, lifecycle);

      _activity = activity;
      _sharedPrefs = _activity.GetSharedPreferences("Facebook", FileCreationMode.Private);

      _appId = appId;
      _appNamespace = appNamespace;
      _timeout = timeout;

      Settings.ApplicationId = appId;
      Settings.IsLoggingEnabled = true;
      Settings.AddLoggingBehavior(LoggingBehavior.AppEvents);
      Settings.AddLoggingBehavior(LoggingBehavior.Cache);
      Settings.AddLoggingBehavior(LoggingBehavior.DeveloperErrors);
      Settings.AddLoggingBehavior(LoggingBehavior.IncludeRawResponses);
      Settings.AddLoggingBehavior(LoggingBehavior.Insights);
      Settings.AddLoggingBehavior(LoggingBehavior.Requests);
    }

    public event Action DialogOpened = () => { };
    public event Action DialogClosed = () => { };

    public string[] GrantedPermissions
    {
      get
      {
        return _currentPermissions ?? new string[0];
      }
    }

    public string Api
    {
      get
      {
        return "2.2";
      }
    }

    #region Authentication logic

    public async Task<bool> HasPermission(string permission)
    {
      CheckSessionAndPermission();

      return _currentPermissions.Contains(permission);
    }

    /// <summary>
    /// Subscribe on lifecycle activity to support facebook.
    /// </summary>
    /// <param name="activity">android activity</param>
    /// <param name="lifecycle">activity lifecycle</param>
    private void SubscribeOnLifecycle(Activity activity, IActivityLifecycle lifecycle)
    {
      _uiHelper = new UiLifecycleHelper(activity, null);
      lifecycle.Created += bundle => _uiHelper.OnCreate(bundle);
      lifecycle.Destroyed += () => _uiHelper.OnDestroy();
      lifecycle.Stopped += () => _uiHelper.OnStop();
      lifecycle.Paused += () => _uiHelper.OnPause();
      lifecycle.Resumed += () => _uiHelper.OnResume();
      lifecycle.Resulted += (requestCode, result, intent) =>
      {
        _uiHelper.OnActivityResult(requestCode, (int)result, intent);
        if (_ogDialogPending)
        {
          _ogDialogPending = false;
          DialogClosed();
        }
      };
      lifecycle.StateSaved += bundle => _uiHelper.OnSaveInstanceState(bundle);
    }

    /// <summary>
    /// Authenticates in Facebook with read and write permissions.
    /// Uses Web and Native authentication to achieve this.
    /// </summary>
    /// <param name="permissions">
    /// Permissions to authenticate with.
    /// </param>
    /// <returns>
    /// Task to support asynchronous authentication.
    /// </returns>
    public async Task Authenticate(string[] permissions)
    {
      if (permissions.Length == 0)
      {
        permissions = new[] { "public_profile" };
      }

      var readPermissions = Permissions.GetRead(permissions);
      var writePermissions = Permissions.GetWrite(permissions);

      Log.Info(String.Format("Authenticate with permissions read = [{0}], write = [{1}]", String.Join(", ", readPermissions), String.Join(", ", writePermissions)));

      var session = Session.ActiveSession;
      var state = session != null ? session.State : SessionState.Closed;

      Log.Info(String.Format("Session state is {0}.", state));

      // Already opened session can be authenticated only with new token
      if (state == SessionState.Opened)
      {
        // Request new permissions in separate operation
        Log.Info("Refreshing permissions...");

        state = await AsynchronizeWithTimeout<SessionStateCallback, SessionState>(_timeout,
          new SessionStateCallback(new[] { SessionState.Closed, SessionState.OpenedTokenUpdated }), clb =>
        {
          session.AddCallback((Session.IStatusCallback)clb);
          session.RefreshPermissions();
        });

        Log.Info(String.Format("Session state is {0}.", state));

        if (state == SessionState.OpenedTokenUpdated)
        {
          OnSessionOpened(session);
          return;
        }
      }
      else
      {
        Log.Info("Trying to authenticate with saved token...");

        // Try to authenticate with current token information
        var accessToken = LoadAccessToken();
        if (accessToken != null)
        {
          Log.Info("Trying to open session with existing token...");

          state = await Asynchronize<SessionStateCallback, SessionState>(
            new SessionStateCallback(new[] { SessionState.Closed, SessionState.Opened, SessionState.OpenedTokenUpdated }), clb =>
          {
            Session.ActiveSession = session = new Session.Builder(_activity).Build();
            session.Open(accessToken, (Session.IStatusCallback)clb);
          });

          Log.Info(String.Format("Session state is {0}.", state));

          if (state == SessionState.Opened || state == SessionState.OpenedTokenUpdated)
          {
            OnSessionOpened(session);
            return;
          }
        }
      }

      Log.Info(String.Format("Session state is {0}. Requesting open session for read...", state));

      // Open new session with requested read permissions
      using (OpenDialog())
      {
        state = await Asynchronize<SessionStateCallback, SessionState>(
          new SessionStateCallback(new[] { SessionState.Closed, SessionState.Opened, SessionState.OpenedTokenUpdated }), clb =>
        {
          var openSessionRequest = new Session.OpenRequest(_activity).
            SetPermissions(readPermissions).
            SetLoginBehavior(SessionLoginBehavior.SsoWithFallback).
            SetCallback(clb);

          Session.ActiveSession = session = new Session.Builder(_activity).Build();
          session.OpenForRead(openSessionRequest);
        });
      }

      Log.Info(String.Format("Request to open session for read completed. Session state is {0}.", state));

      if (state == SessionState.Opened || state == SessionState.OpenedTokenUpdated)
      {
        OnSessionOpened(session);
      }
      else
      {
        throw new NotImplementedException("State: "+state);
      }

      // Check whether all write permissions are already granted or declined
      if (writePermissions.Any() && session.DeclinedPermissions.Concat(_currentPermissions).Intersect(writePermissions).Count() < writePermissions.Length)
      {
        Log.Info(String.Format("Requesting new write permissions [{0}]", String.Join(", ", writePermissions)));

        await RequestNewPermissions(writePermissions);
      }
    }

    /// <summary>
    /// Handles session open event.
    /// </summary>
    /// <param name="session">
    /// Opened session.
    /// </param>
    private void OnSessionOpened(Session session)
    {
      _currentPermissions = session.Permissions.ToArray();

      // Saving token information
      SaveAccessToken(session.AccessToken, session.ExpirationDate, _currentPermissions);

      var declinedPermissions = session.DeclinedPermissions.ToArray();

      var readPermissions = Permissions.GetRead(_currentPermissions);
      var writePermissions = Permissions.GetWrite(_currentPermissions);

      Log.Info(String.Format("Session is opened with permissions read = [{0}], write = [{1}]. Declined permissions = [{2}]",
        String.Join(", ", readPermissions), String.Join(", ", writePermissions), String.Join(", ", declinedPermissions)));
    }

    /// <summary>
    /// Tries to load saved access token and permissions.
    /// If access token or permissions lost, null is returned.
    /// If access token expired, null is returned.
    /// </summary>
    /// <returns>Saved token state.</returns>
    private AccessToken LoadAccessToken()
    {
      Log.Info("Looking for saved token and permissions...");

      var accessToken = _sharedPrefs.GetString("AccessToken", null);
      var expirationDateString = _sharedPrefs.GetString("ExpirationDate", null);
      var permissionsString = _sharedPrefs.GetString("Permissions", null);

      if (String.IsNullOrEmpty(accessToken) || String.IsNullOrEmpty(expirationDateString) || String.IsNullOrEmpty(permissionsString))
      {
        return null;
      }

      Date expirationDate;
      try
      {
        expirationDate = (Date)_dateFormat.Parse(expirationDateString);
      }
      catch (ParseException e)
      {
        Log.Warn("Failed to parse date string", e);
        return null;
      }

      var now = new Date();

      if (expirationDate.Before(new Date()))
      {
        Log.Info(String.Format("Token expired, expirationDate = {0}, now = {1}", expirationDate, now));

        return null;
      }

      Log.Info(String.Format("Found saved is token and permissions. Permissions = {0}, ExpirationDate = {1}.",
        permissionsString, expirationDate));

      return AccessToken.CreateFromExistingAccessToken(accessToken, expirationDate, null,
        AccessTokenSource.FacebookApplicationWeb, permissionsString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
    }

    /// <summary>
    /// Saves the access token and permission in the application's shared preferences.
    /// </summary>
    /// <param name="accessToken">session Token to save</param>
    /// <param name="expirationDate">Expiration date of the Token</param>
    /// <param name="permissions">Granted permissions of the session token</param>
    private void SaveAccessToken(string accessToken, Date expirationDate, string[] permissions)
    {
      _sharedPrefs.Edit().
        PutString("AccessToken", accessToken).
        PutString("ExpirationDate",  _dateFormat.Format(expirationDate)).
        PutString("Permissions", string.Join(",", permissions)).
        Apply();
    }

    /// <summary>
    /// Clears the access token and its expiration date and permissions from the application's shared preferences.
    /// </summary>
    private void ClearAccessToken()
    {
      _sharedPrefs.Edit().
        Remove("AccessToken").
        Remove("ExpirationDate").
        Remove("Permissions").
        Apply();
    }

    /// <summary>
    /// Requests new permissions asynchronously.
    /// </summary>
    /// <param name="permissions">New permiossion to request.</param>
    /// <returns>
    /// New space of permission once it is reuquested.
    /// This the list of all permission for currently active session.
    /// </returns>
    public async Task<HashSet<String>> RequestNewPermissions(IEnumerable<string> permissions)
    {
      CheckSessionAndPermission();

      using (OpenDialog())
      {
        await Asynchronize<SessionStateCallback, SessionState>(
          new SessionStateCallback(new[] { SessionState.ClosedLoginFailed, SessionState.Opened, SessionState.OpenedTokenUpdated }), clb =>
        {
          Session.NewPermissionsRequest newPermissionRequest = new Session.NewPermissionsRequest(_activity, permissions.ToArray());
          newPermissionRequest.SetCallback(clb);
          Session.ActiveSession.RequestNewPublishPermissions(newPermissionRequest);
        });
      }

      _currentPermissions = Session.ActiveSession.Permissions.ToArray();

      return new HashSet<string>(Session.ActiveSession.Permissions);
    }

    /// <summary>
    /// Terminate current session.
    /// </summary>
    public async Task Logout()
    {
      if (Session.ActiveSession != null)
      {
        _currentPermissions = null;
        Session.ActiveSession.CloseAndClearTokenInformation();
        Session.ActiveSession = null;

        ClearAccessToken();
      }
    }

    /// <summary>
    /// Gets current user.
    /// </summary>
    public async Task<FacebookUser> GetMe()
    {
      CheckSessionAndPermission();

      var response = await AsynchronizeWithTimeout<UserCallback, IGraphUser>(_timeout, new UserCallback(), clb =>
      {
        var request = Request.NewMeRequest(Session.ActiveSession, clb);
        request.Parameters.PutString("fields", "id,gender,email,name,last_name,first_name,friends,likes,permissions");
        request.ExecuteAsync();
      });

      var graphUser = response.ToUser();

      _currentPermissions = graphUser.Permissions;

      graphUser.AccessToken = Session.ActiveSession.AccessToken;

      return graphUser;
    }

    #endregion

    #region Check methods
    /// <summary>
    /// Check current facebook status to support asynchronous behaviour.
    /// </summary>
    /// <typeparam name="TCallback">type of facebook callback.</typeparam>
    /// <typeparam name="TResponse">response type of facebook callback.</typeparam>
    /// <param name="clb">facebook callback.</param>
    /// <param name="func">Action to run.</param>
    /// <returns>Facebook Reponse</returns>
    private static async Task<TResponse> Asynchronize<TCallback, TResponse>(TCallback clb, Action<TCallback> func)
      where TCallback : IFacebookCallback<TResponse>
    {
      func(clb);

      return await clb.Result;
    }

    /// <summary>
    /// Check current facebook status to support asynchronous behaviour with timeout.
    /// </summary>
    /// <typeparam name="TCallback">type of facebook callback.</typeparam>
    /// <typeparam name="TResponse">response type of facebook callback.</typeparam>
    /// <param name="timeout">timeout to due.</param>
    /// <param name="clb">facebook callback.</param>
    /// <param name="func">Action to run.</param>
    /// <returns>Facebook Reponse</returns>
    private static async Task<TResponse> AsynchronizeWithTimeout<TCallback, TResponse>(TimeSpan timeout, TCallback clb, Action<TCallback> func)
      where TCallback : IFacebookCallback<TResponse>
    {
      func(clb);

      // This is a hack, Android tends to hang on callback if there is no Internet
      // Supposed to be fixed, but still have occasional hangs
      var t = Task.Delay(timeout);

      var complete = await Task.WhenAny(t, clb.Result);
      if (complete == t)
      {
        throw new FacebookNoInternetException("Surrogate hack timeout.");
      }

      return await clb.Result;
    }

    #endregion

    #region Fetch methods
    /// <summary>
    /// Gets facebook friens of current user based on category
    /// </summary>
    /// <param name="category">The Friend Category.</param>
    /// <returns>List of Facebook Friends</returns>
    public async Task<IEnumerable<Common.Model.FacebookFriend>> GetFriends(FriendCategory category)
    {
      DataWrapperDto<List<FriendDto>> dto;

      CheckSessionAndPermission("user_friends");
      await CheckRemotePermission("user_friends");

      if (category == FriendCategory.User)
      {

        dto = await AsynchronizeWithTimeout<FriendsCallback, DataWrapperDto<List<FriendDto>>>(_timeout, new FriendsCallback(), clb =>
              {
                var request = Request.NewMyFriendsRequest(Session.ActiveSession, clb);
                request.Parameters.PutString("fields", "id,name,first_name,last_name");
                request.Parameters.PutInt("limit", 5000);
                request.ExecuteAsync();
              });
      }
      else
      {
        dto = await AsynchronizeWithTimeout<InviteableFriendsCallback, DataWrapperDto<List<FriendDto>>>(_timeout, new InviteableFriendsCallback(), clb =>
              {
                var request = new Request(Session.ActiveSession, "me/invitable_friends", null, HttpMethod.Get, clb);
                request.Parameters.PutString("fields", "id,name,first_name,last_name,picture");
                request.Parameters.PutInt("limit", 5000);
                request.ExecuteAsync();
              });
      }

      return GetFacebookFriends(dto);
    }

    /// <summary>
    /// Gets facebook firends from dto.
    /// </summary>
    /// <param name="dto">DTO object.</param>
    /// <returns>Colleciton of Facebook Friends.</returns>
    private IEnumerable<Common.Model.FacebookFriend> GetFacebookFriends(DataWrapperDto<List<FriendDto>> dto)
    {
      return dto == null || dto.data == null ? 
        Enumerable.Empty<FacebookFriend>() :
        dto.data.Where(f => f != null).Select(f => f.ToFriend());
    }

    /// <summary>
    /// Returns list of currently granted permissions.
    /// </summary>
    /// <returns>The <see cref="IEnumerable{FacebookPermission}"/>.</returns>
    public async Task<IEnumerable<string>> GetCurrentPermissionsAsync()
    {
      CheckSessionAndPermission();

      var permissions = await AsynchronizeWithTimeout<PermissionsCallback, string[]>(_timeout, new PermissionsCallback(), clb => 
        Request.ExecuteGraphPathRequestAsync(Session.ActiveSession, "me/permissions", clb));

      return permissions;
    }

    #endregion

    #region Share methods

    /// <summary>
    /// Posts the content to the wall.
    /// </summary>
    /// <param name="title">The title of the content.</param>
    /// <param name="caption">The caption of the content.</param>
    /// <param name="description">The description of the content.</param>
    /// <param name="imageUrl">The image URL of the content.</param>
    /// <param name="objectUrl">The target URL of the content.</param>
    /// <param name="actionLink">The action URL of the content.</param>
    /// <returns>Task example.</returns>
    public async Task PostToWall(string title, string caption, string description, string imageUrl, string objectUrl, string actionLink)
    {
      CheckSessionAndPermission("publish_actions");

      await Asynchronize<EmtpyCallback, Unit>(new EmtpyCallback(new[] { "publish_actions" }), clb =>
      {
        var parameters = new Bundle();
        parameters.PutString("name", title);
        parameters.PutString("caption", caption);
        parameters.PutString("description", description);
        parameters.PutString("picture", imageUrl);
        parameters.PutString("link", objectUrl);
        parameters.PutString("actions", actionLink);

        Request request = new Request(Session.ActiveSession, "me/feed", parameters, HttpMethod.Post, clb);
        request.ExecuteAsync();
      });
    }

    /// <summary>
    /// Posts the content to the wall via dialog.
    /// </summary>
    /// <param name="userId">Facebook ID of the user whose wall is to be posted on, can be null for current user.</param>
    /// <param name="title">The title of the content.</param>
    /// <param name="caption">The caption of the content.</param>
    /// <param name="description">The description of the content.</param>
    /// <param name="imageUrl">The image URL of the content.</param>
    /// <param name="objectUrl">The target URL of the content.</param>
    /// <param name="actionLink">The action URL of the content.</param>
    /// <returns>Task example.</returns>
    public async Task PostToWallViaDialog(string userId, string title, string caption, string description, string imageUrl, string objectUrl, string actionLink)
    {
      CheckSessionAndPermission();

      var completionSource = new TaskCompletionSource<Common.Unit>();

      var extraParameters = new Bundle(1);
      extraParameters.PutString("actions", actionLink);

      var feedDialog = new WebDialog.FeedDialogBuilder(_activity, Session.ActiveSession, extraParameters)
        .SetName(title)
        .SetLink(objectUrl)
        .SetPicture(imageUrl)
        .SetCaption(caption)
        .SetDescription(description)
        .SetTo(userId)
        .Build();

      feedDialog.Complete += (a, args) =>
      {
        if (args.P1 == null)
        {
          completionSource.SetResult(Common.Unit.Nothing);
        }
        else
        {
          completionSource.SetException(args.P1.GetExceptionFromException());
        }
      };

      using (OpenDialog())
      {
        feedDialog.Show();

        await completionSource.Task;
      }
    }


    /// <summary>
    /// Posts an Open Graph Story
    /// </summary>
    /// <param name="ogAction">OG Action for the story.</param>
    /// <param name="ogStoryParams">Parameters related to the story.</param>
    /// <param name="previewProperty">Preview Property of the story.</param>
    /// <returns>Task example.</returns>
    public async Task PostOg(string ogAction, Dictionary<string, string> ogStoryParams, string previewProperty)
    {
      CheckSessionAndPermission("publish_actions");

      await Asynchronize<EmtpyCallback, Unit>(new EmtpyCallback(new[] { "publish_actions" }), clb =>
      {
        Request request = new Request(Session.ActiveSession, String.Format("/me/{0}:{1}", _appNamespace, ogAction), null, HttpMethod.Post, clb);

        foreach (var param in ogStoryParams)
        {
          request.Parameters.PutString(param.Key, param.Value);
        }

        // This is going to be published as a action and not as Like, also it should not requrie the url to be set
        request.Parameters.PutString("fb:explicitly_shared", "true");

        request.ExecuteAsync();
      });
    }

    /// <summary>
    /// Posts om Open Graph story via dialog.
    /// </summary>
    /// <param name="ogAction">OG Action for the story.</param>
    /// <param name="ogStoryParams">Parameters related to the story.</param>
    /// <param name="previewProperty">Preview Property of the story.</param>
    /// <returns>Task example.</returns>
    public async Task<bool> PostOgViaDialog(string ogAction, Dictionary<string, string> ogStoryParams, string previewProperty)
    {
      if (!FacebookDialog.CanPresentOpenGraphActionDialog(_activity, FacebookDialog.OpenGraphActionDialogFeature.OgActionDialog))
      {
        return false;
      }

      CheckSessionAndPermission();

      var actionType = string.Format("{0}:{1}", _appNamespace, ogAction);
      var action = OpenGraphActionFactory.CreateForPost(actionType);

      action.ExplicitlyShared = true;

      foreach (var x in ogStoryParams)
      {
        action.SetProperty(x.Key, x.Value);
      }

      var shareDialog = new FacebookDialog.OpenGraphActionDialogBuilder(_activity, action, previewProperty).Build();

      // This might only show the dialog for couple of events
      _ogDialogPending = true;
      DialogOpened();
      var pendingCall = shareDialog.Present();

      _uiHelper.TrackPendingDialogCall(pendingCall);

      return true;
    }

    /// <summary>
    /// Sends the application request to Facebook users.
    /// </summary>
    /// <param name="dialogMessage">The message to be shown to the user in the request dialog on Facebook.</param>
    /// <param name="facebookIDs">Facebook IDs of users to whom the application request should be sent.</param>
    /// <returns>Task example.</returns>
    public async Task<int> SendAppRequest(string dialogMessage, IEnumerable<string> facebookIDs)
    {
      CheckSessionAndPermission();

      TaskCompletionSource<int> requestDialogSource = new TaskCompletionSource<int>();

      String facebookIdsCombined = String.Join(",", facebookIDs.Take(50));

      var parameters = new Bundle();
      parameters.PutString("message", dialogMessage);
      parameters.PutString("to", facebookIdsCombined);

      // Set frictionless = 1 will attempt to send notifications instead of opening dialog if the user has given
      // user's permission to do so.
      parameters.PutString("frictionless", "1");

      var requestDialog = new WebDialog.RequestsDialogBuilder(_activity, Session.ActiveSession, parameters)
        .Build();

      requestDialog.CancelEvent += (a, __) => requestDialogSource.TrySetException(new FacebookUserCancelledException("AppRequest cancelled"));
      requestDialog.Complete += (a, args) =>
        {
          if (args.P1 == null)
          {
            requestDialogSource.TrySetResult(facebookIDs.Count());
          }
          else
          {
            Exception exception = FacebookErrorHandler.ProcessException(args.P1);
            requestDialogSource.TrySetException(exception);
          }
        };

      using (OpenDialog())
      {
        requestDialog.Show();

        return await requestDialogSource.Task;
      }
    }

    #endregion

    /// <summary>
    /// Checks if user authenticated and has permission.
    /// Retrieves the permissions remotely to track real-time permissions.
    /// </summary>
    /// <param name="permissionToAssert">Permission string.</param>
    /// <returns>Task.</returns>
    private async Task CheckRemotePermission(string permissionToAssert)
    {
      var permissions = await GetCurrentPermissionsAsync();

      if (!permissions.Contains(permissionToAssert))
      {
        throw new FacebookNoPermissionException(permissionToAssert);
      }
    }

    /// <summary>
    /// Checks whether the user is logged in and has given permission.
    /// Uses local resources only, threfore might not reflect database state.
    /// </summary>
    /// <param name="permission">The permission to assert.</param>
    private void CheckSessionAndPermission(string permission = null)
    {
      if (Session.ActiveSession == null || !Session.ActiveSession.IsOpened)
      {
        throw new FacebookUnauthorizedCallException();
      }

      if (permission != null && !Session.ActiveSession.Permissions.Contains(permission))
      {
        throw new FacebookNoPermissionException(permission);
      }
    }

    private IDisposable OpenDialog()
    {
      DialogOpened();

      return new DisposableSource(() => DialogClosed());
    }
  }
}
