/*
 * Decides whether the VIP box is usable. Refresh reads the VipBox and VipBoxMaintenance feature
 * segments. When the box is enabled and not in maintenance, it tries to load the inbox and turns
 * API errors into a disabled or maintenance state. It then raises both change events. The unread
 * count is read from the chat service, and its changes are forwarded.
 */
using System;
using BRITEVEX.Shared.VipBox;
using XLog;
using SM.Segmentation.API;
using VipChat.Service.Api;
using Core;
using Evtero.Ext;
using SYDENOR.Common.Utils;
using ApiCommunication.Exceptions;

namespace BRITEVEX.Shared.VipBox
{
    public class VipBoxService : IVipBoxService
    {
        private readonly IVipChatRealtimeNotifier _realtimeNotifier;

        private readonly IVipChatService _vipChat;
        private readonly IFeatureProvider _featureProvider;

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(VipBoxService));

        public bool IsEnabled { get; private set; }
        public bool IsMaintenance { get; private set; }

        public int UnreadMessagesCount => _vipChat.UnreadMessageCount;

        public event Action<int> UnreadMessagesChanged = _ => { };

        public event Action<bool> EnabledChanged = _ => { };

        public event Action<bool> MaintenanceChanged = _ => { };

        public VipBoxService(IFeatureProvider featureProvider, IVipChatService vipChat, IVipChatRealtimeNotifier realtimeNotifier)
        {
            _featureProvider = featureProvider;
            _vipChat = vipChat;
            // The forwarding handler stays attached to the chat service for this service's whole
            // lifetime.
            _vipChat.UnreadMessageCountChanged += data => UnreadMessagesChanged.Invoke(data);
            _realtimeNotifier = realtimeNotifier;
        }

        /// <summary>
        /// Async void, so callers cannot await it. IsEnabled and IsMaintenance may change after it
        /// returns, so consumers should react to EnabledChanged and MaintenanceChanged.
        /// </summary>
        public async void Refresh()
        {
            IsEnabled = _featureProvider.IsSegmentIdEnabled(GameFeature.VipBox);

            IsMaintenance = _featureProvider.IsSegmentIdEnabled(GameFeature.VipBoxMaintenance);

            if (IsEnabled && !IsMaintenance)
            {
                try
                {
                    await _vipChat.RequestInbox();
                }
                catch (ApiResponseException e)
                {
                    // Codes -101 and -102 switch the feature off; any other API error code marks
                    // it as in maintenance instead.
                    if(e.ErrorCode == -102 || e.ErrorCode == -101)
                        IsEnabled = false;
                    else
                        IsMaintenance = true;

                    Log.Error("Something went wrong", e);
                }
                catch (AppException e)
                {
                    IsMaintenance = true;
                    Log.Error("Something went wrong", e);
                }
            }

            // Both events fire on every refresh, even when the values did not change or the inbox
            // request failed.
            EnabledChanged(IsEnabled);
            MaintenanceChanged(IsMaintenance);
        }

        public void Dispose()
        {
            _vipChat.DisposeIfNotNull();
            _realtimeNotifier.DisposeIfNotNull();
        }
    }
}
