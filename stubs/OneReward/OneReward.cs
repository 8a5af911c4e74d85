// Stand-in for the OneReward loyalty SDK (Com.Cie.One.Reward): it answers locally: the player stays at the first status
// with no points; the popup shows (logs) until the app closes it.
using System;
using Android.App;

namespace Com.Cie.Events
{
    public class Event : Java.Lang.Object
    {
        public Event(string type, object data = null, int errorCode = 0) { Type = type; Data = data; ErrorCode = errorCode; }
        public string Type { get; }
        public object Data { get; }
        public int ErrorCode { get; }
    }
}

namespace Com.Cie
{
    public static class ErrorCodes
    {
        public const int NotInitialized = 1;
        public const int InvalidParameters = 2;
        public static string GetDescription(int errorCode) =>
            errorCode == NotInitialized ? "OneReward is not initialized" : errorCode == InvalidParameters ? "Invalid parameters" : "Unknown error " + errorCode;
    }
}

namespace Com.Cie.One.Reward
{
    public class OneRewardStatus
    {
        public int StatusId { get; internal set; } = 1;
        public double StatusPoints { get; internal set; }
        public double LevelUpStatusPoints { get; internal set; }
    }

    public class OneRewardStatusChangeEvent
    {
        public int PreviousStatusId { get; internal set; } = 1;
    }

    public class OneRewardResponseData
    {
        public OneRewardStatus Status { get; } = new OneRewardStatus();
        public OneRewardStatusChangeEvent StatusChangeEvent { get; } = new OneRewardStatusChangeEvent();
    }

    public class OneReward : Java.Lang.Object
    {
        private bool _initialized;
        private Dialog _popup;

        public event Action<Com.Cie.Events.Event> DataReceived = e => { };
        public event Action<Com.Cie.Events.Event> ErrorOccured = e => { };
        public event Action<Com.Cie.Events.Event> PopupDataReceived = e => { };
        public event Action<Com.Cie.Events.Event> StatusChanged = e => { };

        public OneRewardResponseData OneRewardResponseData { get; } = new OneRewardResponseData();

        public virtual void DispatchEvent(Com.Cie.Events.Event e)
        {
            switch (e.Type)
            {
                case "OneRewardEvent.received": DataReceived(e); break;
                case "OneRewardEvent.error": ErrorOccured(e); break;
                case "OneRewardEvent.statusChange": StatusChanged(e); break;
                case "OneRewardPopupEvent.dataReceived": PopupDataReceived(e); break;
            }
        }

        public void Init(string url, string appKey, string userId, string sessionId, string currency, string platform)
        {
            if (string.IsNullOrEmpty(appKey) || string.IsNullOrEmpty(userId)) { DispatchEvent(new Com.Cie.Events.Event("OneRewardEvent.error", null, Com.Cie.ErrorCodes.InvalidParameters)); return; }
            _initialized = true;
            DispatchEvent(new Com.Cie.Events.Event("OneRewardEvent.received", OneRewardResponseData));
        }

        public void CheckForStatusChange()
        {
            if (!_initialized) { DispatchEvent(new Com.Cie.Events.Event("OneRewardEvent.error", null, Com.Cie.ErrorCodes.NotInitialized)); return; }
            DispatchEvent(new Com.Cie.Events.Event("OneRewardEvent.received", OneRewardResponseData));
        }

        public void OpenPopup(Activity activity, string page)
        {
            _popup = new AlertDialog.Builder(activity).SetTitle("OneReward").SetMessage("Status " + OneRewardResponseData.Status.StatusId + ", " + OneRewardResponseData.Status.StatusPoints + " points").Create();
            _popup.Show();
            DispatchEvent(new Com.Cie.Events.Event("OneRewardPopupEvent.dataReceived", "OneRewardPopupEvent.open"));
        }

        public void ClosePopup()
        {
            if (_popup == null) return;
            _popup.Dismiss();
            _popup = null;
            DispatchEvent(new Com.Cie.Events.Event("OneRewardPopupEvent.dataReceived", "OneRewardPopupEvent.close"));
        }
    }
}
