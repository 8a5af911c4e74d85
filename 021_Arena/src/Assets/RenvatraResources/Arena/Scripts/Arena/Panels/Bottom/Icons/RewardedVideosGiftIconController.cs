/*
 * Drives the rewarded-video gift item in a view supplied through WithView. The item is shown when
 * an ad for the stack-item placement can be shown and a cooldown read from dynamic config has
 * passed since the last successful video. The last success time is kept in a user setting
 * property. WithView must be called before SetVideoAdIndication or a video result reaches the
 * view. OnStart subscribes to video results and OnStop disposes that subscription, so the item is
 * hidden and the time stored only between those calls.
 */
using System.Threading.Tasks;
using DynamicConfig;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.RewardedVideos;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common;
using SYDENOR.Common.Settings;
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.RewardedVideos.API;
using BRITEVEX.RewardedVideos.API.EventBus.CommandProxy;
using BRITEVEX.RewardedVideos.API.Model;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class RewardedVideosGiftIconController : ControllerBase
    {
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private readonly GenericCommandProxy _commandProxy;
        /// <summary>
        /// Number of hours after a successful video during which SetVideoAdIndication keeps the
        /// item hidden.
        /// </summary>
        private readonly int _showingCooldownHours;

        private readonly SettingProperty<System.DateTime> _lastShownDate;
        private IVideoAdGiftItemView _view;
        private System.IDisposable _eventSubscription;

        public RewardedVideosGiftIconController(
            UserSettingsProvider settingsProvider,
            IEventBusSubscriber eventBusSubscriber,
            GenericCommandProxy commandProxy,
            IDynamicConfig dynamicConfig)
        {
            _eventBusSubscriber = eventBusSubscriber;
            _commandProxy = commandProxy;

            _showingCooldownHours = dynamicConfig.Get<int>("rewarded_videos:gcp_indication_cooldown_hours");
            // Defaults to DateTime.MinValue, which is earlier than any cutoff. A player with no
            // stored time therefore passes the cooldown check.
            _lastShownDate = settingsProvider.GetProperty("RewardedVideosGiftIndicationShownTime", System.DateTime.MinValue);
        }

        public RewardedVideosGiftIconController WithView(IVideoAdGiftItemView view)
        {
            _view = view;
            return this;
        }

        protected override void OnInitialize()
        {
            
        }

        protected override void OnStart()
        {
            _eventSubscription = _eventBusSubscriber.Subscribe<bool>("SM.RewardedVideos", "RewardedVideosShowVideoResult", OnVideoWatched);
        }

        protected override void OnStop()
        {
            _eventSubscription.Dispose();
        }

        protected override void OnDispose()
        {
            
        }

        private Task<AdModel> GetVideoAd()
        {
            return _commandProxy.Execute<AdModel, AdModelByPlacementParam>(
                "SM.RewardedVideos",
                "RewardedVideosGetAdByPlacement",
                new AdModelByPlacementParam { Placement = AdPlacement.GcpStackItem });
        }

        public async Task<int> SetVideoAdIndication()
        {
            var ad = await GetVideoAd();

            // True when the stored time lies inside the window. For example, with 24 hours and a
            // last success 10 hours ago, the stored time is later than now minus 24 hours, so the
            // item is not shown.
            bool cooldownNotPassed = _lastShownDate.Value > System.DateTime.UtcNow - System.TimeSpan.FromHours(_showingCooldownHours);

            if (ad.CanBeShown && !cooldownNotPassed)
            {
                _view.ShowVideoAdItem();
            }

            // The count reflects only whether the ad can be shown, not the cooldown. It can be 1
            // while the item stays hidden.
            return ad.CanBeShown ? 1 : 0;
        }

        public async Task<int> GetVideoAdsAmount()
        {
            var ad = await GetVideoAd();

            return ad.CanBeShown ? 1 : 0;
        }

        private void OnVideoWatched(bool result)
        {
            // Only a true result restarts the cooldown and hides the item. A false result leaves
            // both unchanged.
            if (result)
            {
                _lastShownDate.Value = System.DateTime.UtcNow;
                _view.HideVideoAdItem();
            }
        }
    }
}
