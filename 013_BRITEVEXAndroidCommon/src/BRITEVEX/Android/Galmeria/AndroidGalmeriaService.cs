/*
 * Connects GalmeriaManager to the app. Initialize configures the manager from settings, then
 * passes the launch intent and every later new intent to OnPush. OnPush records the pending
 * rich-message id and the unread count, and raises coupon events. ShowPendingRichMessage,
 * ShowInbox, RefreshInbox and GetCouponToken read or consume those fields. Initialize must run
 * first for any intent to be seen. Without Play services it returns early, and no intent is ever
 * processed.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Com.Galmeria;
using BRITEVEX.Android.Common;
using BRITEVEX.Android.Common.Google;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Notifications;

namespace BRITEVEX.Android.Galmeria
{
	public class AndroidGalmeriaService : IGalmeriaService
	{
		private const string CouponExtra = "coupon_token";

		private readonly Activity _activity;
		private readonly GalmeriaSettings _settings;
		private readonly AndroidEventAggregator _androidEvents;
		private readonly RootEventAggregator _rootEvents;
		private readonly IGooglePlayServices _playServices;
		private long _pendingRichMessageId;
		private string _launchCouponToken;
		private int _unreadMessages;

		/// <summary>
		/// Each event starts with an empty delegate, so it can be raised without a null check even
		/// when nothing is subscribed.
		/// </summary>
		public event Action<int> UnreadMessagesChanged = delegate { };
		public event Action<bool> IsInboxEnabledChanged = delegate { };
		public event Action<string, bool> CouponReceived = delegate { };

		public AndroidGalmeriaService(Activity activity, GalmeriaSettings settings, AndroidEventAggregator androidEvents, RootEventAggregator rootEvents, IGooglePlayServices playServices)
		{
			_activity = activity;
			_settings = settings;
			_androidEvents = androidEvents;
			_rootEvents = rootEvents;
			_playServices = playServices;
		}

		public bool Supported => _playServices.CheckAvailability();
		public string SupplierToken => Preferences.GetString("supplierToken", null);
		public string DeviceToken => Preferences.GetString("deviceToken", null);
		public int UnreadMessages => _unreadMessages;
		public bool RegisteredForPush { get; private set; }
		public bool IsInboxEnabled => _settings.IsInboxEnabled;

		/// <summary>
		/// Fetched anew on every access, so the token properties always read the manager's current
		/// preferences.
		/// </summary>
		private ISharedPreferences Preferences => GalmeriaManager.GetSharedPreferences(_activity.ApplicationContext);

		public Task Initialize()
		{
			// Runs before the availability check, so the manager gets a context even on devices
			// that then skip push setup.
			GalmeriaManager.SetmContext(_activity.ApplicationContext);
			if (!Supported)
			{
				Com.Galmeria.Utils.Utils.Warn("Google Play services unavailable: no Galmeria push");
				return Task.CompletedTask;
			}

			GalmeriaManager.SetConfiguration("mSetAppSDKKey", _settings.SdkKey);
			GalmeriaManager.SetConfiguration("mSetAppDefaultActivityClass", _activity.ComponentName.ClassName);
			using (var editor = Preferences.Edit())
			{
				editor.PutBoolean("inboxEnabled", _settings.IsInboxEnabled);
				editor.Commit();
			}
			// A setting with no value defaults to enabled; the handler on the next line forwards
			// later changes straight to the manager.
			GalmeriaManager.PushEnabled_V3 = _settings.NotificationsEnabled.GetValueOrDefault(true);
			_settings.NotificationsEnabled.ValueChanged += enabled => GalmeriaManager.PushEnabled_V3 = enabled;
			RegisteredForPush = true;
			IsInboxEnabledChanged(IsInboxEnabled);

			var launchIntent = _activity.Intent;
			if (launchIntent != null)
			{
				// The launch coupon is kept for one GetCouponToken call. OnPush also raises
				// CouponReceived for it with launched true, but only if the intent carries a
				// messageId.
				_launchCouponToken = launchIntent.GetStringExtra(CouponExtra);
				OnPush(launchIntent, true);
			}
			// Intents arriving after launch go through the same path, marked as not launched.
			_androidEvents.OnNewIntent.Subscribe(intent => OnPush(intent, false));
			return Task.CompletedTask;
		}

		private void OnPush(Intent intent, bool launched)
		{
			// Intents without a messageId extra are not treated as pushes at all, and their coupon
			// extra is ignored too.
			if (intent == null || !intent.HasExtra("messageId"))
			{
				return;
			}

			// The inbox setting gates the counting. With the inbox disabled, a message push
			// changes neither the pending id nor the unread count.
			if (intent.GetBooleanExtra("hasMessage", false) && IsInboxEnabled)
			{
				_pendingRichMessageId = intent.GetLongExtra("messageId", 0);
				_unreadMessages++;
				UnreadMessagesChanged(_unreadMessages);
			}

			var coupon = intent.GetStringExtra(CouponExtra);
			if (!string.IsNullOrEmpty(coupon))
			{
				CouponReceived(coupon, launched);
			}
		}

		/// <summary>
		/// bool.ToString writes "True" or "False"; the loyalty status is written as its enum name.
		/// </summary>
		public void SyncDeviceTags(bool isSocialNetwork, bool isPayer, bool isOneWeekSinceLastPayment, LoyaltyStatus loyaltyStatus)
		{
			GalmeriaManager.SetConfiguration("tag_social_network", isSocialNetwork.ToString());
			GalmeriaManager.SetConfiguration("tag_payer", isPayer.ToString());
			GalmeriaManager.SetConfiguration("tag_week_since_payment", isOneWeekSinceLastPayment.ToString());
			GalmeriaManager.SetConfiguration("tag_loyalty", loyaltyStatus.ToString());
		}

		public void SetupCustomFields(GetUserInfoResponse userInfo, LoyaltyService loyalty, string userId)
		{
			GalmeriaManager.SetConfiguration("custom_user_id", userId);
		}

		public void ShowPendingRichMessage()
		{
			// Zero means nothing is pending. Example: two message pushes leave unread at 2 and
			// pending set to the second id; this call clears pending and MarkRead brings unread to
			// 1.
			if (_pendingRichMessageId == 0)
			{
				return;
			}
			Com.Galmeria.Utils.Utils.Log("rich message " + _pendingRichMessageId + " is shown");
			_pendingRichMessageId = 0;
			MarkRead();
		}

		public void ShowInbox()
		{
			if (!IsInboxEnabled)
			{
				return;
			}
			Com.Galmeria.Utils.Utils.Log("inbox is shown");
			// Showing the inbox counts everything as read, including any pending rich message.
			_pendingRichMessageId = 0;
			_unreadMessages = 0;
			UnreadMessagesChanged(_unreadMessages);
		}

		public void RefreshInbox()
		{
			UnreadMessagesChanged(_unreadMessages);
		}

		public string GetCouponToken()
		{
			// Reads and clears the token in one step, so only the first caller gets the launch
			// coupon.
			var token = _launchCouponToken;
			_launchCouponToken = null;
			return token;
		}

		private void MarkRead()
		{
			// The guard keeps the count from going below zero.
			if (_unreadMessages > 0)
			{
				_unreadMessages--;
				UnreadMessagesChanged(_unreadMessages);
			}
		}
	}
}
