/*
 * Wraps the OneReward SDK behind IOneReward and turns its callback events into tasks. Initialize
 * and Update attach a one-shot waiter for the next data or error event and then issue the SDK
 * request. The returned task completes, faults with OneRewardException, or is cancelled by the
 * token, whichever happens first. ShowPopup opens the popup through the thread environment and
 * completes when the popup reports a close. Status figures are read from the SDK's latest response
 * data, and SDK status changes are re-raised with the previous and new status ids.
 */
using Android.App;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Shared.TotalRewardsSocial.Communicator;
using BRITEVEX.Shared.TotalRewardsSocial.Exceptions;
using System;
using System.Threading.Tasks;
using System.Threading;
using Evtero;
using Com.Cie;
using Com.Cie.One.Reward;

namespace BRITEVEX.Android.Common.TRS
{
	public class AndroidOneReward : IOneReward
	{
		private readonly Activity _activity;
		private readonly Game _game;
		private readonly IThreadEnvironment _threadEnvironment;
		private readonly string _platformName;

		private readonly OneRewardEx _oneReward;

		/// <summary>
		/// Starts as a no-op so that the forwarding lambda in the constructor can invoke it without
		/// a null check.
		/// </summary>
		private Action<int, int> _statusChanged = (previousStatusId, newStatusId) => { };
		public event Action<int, int> StatusChanged
		{
			add => _statusChanged += value;
			remove => _statusChanged -= value;
		}

		public int StatusId => _oneReward.OneRewardResponseData.Status.StatusId;

		public double StatusPoints => _oneReward.OneRewardResponseData.Status.StatusPoints;

		public double LevelUpStatusPoints => _oneReward.OneRewardResponseData.Status.LevelUpStatusPoints;

		public AndroidOneReward(Activity activity, Game game, IThreadEnvironment threadEnvironment, AndroidDeviceInfo deviceInfo)
		{
			_activity = activity;
			_game = game;
			_threadEnvironment = threadEnvironment;

			_oneReward = new OneRewardEx();
			_oneReward.StatusChanged += e => _statusChanged(_oneReward.OneRewardResponseData.StatusChangeEvent.PreviousStatusId, _oneReward.OneRewardResponseData.Status.StatusId);

			_platformName = deviceInfo.VendorType;
		}

		public Task Initialize(string oneRewardUrl, string appKey, string userId, string sessionId, string currency, CancellationToken token)
		{
			// The waiter is attached before Init so that a reply raised during the call is still
			// observed.
			var t = WaitCallbackAsync(token);
			_oneReward.Init(oneRewardUrl, appKey, userId, sessionId, currency, _platformName);
			return t;
		}

		public Task Update(CancellationToken token)
		{
			var t = WaitCallbackAsync(token);
			_oneReward.CheckForStatusChange();
			return t;
		}

		public Task ShowPopup(CancellationToken token)
		{
			var cts = new TaskCompletionSource<Unit>();
			// Cancellation only ends the task; the close handler stays attached until a close
			// event arrives.
			var registration = token.Register(() =>
			{
				cts.TrySetCanceled();
			});

			Action<Com.Cie.Events.Event> callback = null;
			callback = e =>
			{
				// Popup events other than close are ignored and leave the handler attached.
				if(e.Data.ToString() == "OneRewardPopupEvent.close")
				{
					_oneReward.PopupDataReceived -= callback;
					cts.TrySetResult(Unit.Nothing);
					registration.Dispose();
				}
			};

			_oneReward.PopupDataReceived += callback;

			ContextMarshaller.MarshalAsync(_threadEnvironment, () => { _oneReward.OpenPopup(_activity, string.Empty); });

			return cts.Task;
		}

		public void ClosePopup()
		{
			ContextMarshaller.MarshalAsync(_threadEnvironment, () => { _oneReward.ClosePopup(); });
		}

		/// <summary>
		/// Any pending waiter completes on the next data or error event, so two overlapping
		/// Initialize or Update calls both finish on the first reply. Each handler removes both
		/// handlers, so a waiter fires at most once. The TrySet calls let whichever of callback or
		/// cancellation comes second be ignored.
		/// </summary>
		private Task WaitCallbackAsync(CancellationToken token)
		{
			var cts = new TaskCompletionSource<Unit>();
			var registration = token.Register(() =>
			{
				cts.TrySetCanceled();
			});

			Action<Com.Cie.Events.Event> received = null;
			Action<Com.Cie.Events.Event> errorOccured = null;

			received = e =>
			{
				_oneReward.DataReceived -= received;
				_oneReward.ErrorOccured -= errorOccured;
				cts.TrySetResult(Unit.Nothing);
				registration.Dispose();
			};

			errorOccured = e =>
			{
				_oneReward.DataReceived -= received;
				_oneReward.ErrorOccured -= errorOccured;
				cts.TrySetException(new OneRewardException(string.Format("Request to OneReward failed. Code = {0}, Message = '{1}'", e.ErrorCode, ErrorCodes.GetDescription(e.ErrorCode))));
				registration.Dispose();
			};

			_oneReward.DataReceived += received;
			_oneReward.ErrorOccured += errorOccured;

			return cts.Task;
		}
	}
}
