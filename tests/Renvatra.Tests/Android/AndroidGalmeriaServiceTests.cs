/*
 * Checks how the Android Galmeria service handles coupon tokens carried by push intents. A real
 * key-value storage in a fresh temp folder backs its settings. The activity's launch intent and a
 * later intent pushed through the Android event aggregator each carry a coupon, and the test
 * records every CouponReceived call. The launch coupon is reported with save set true and is then
 * handed back once by GetCouponToken, while the tapped one is reported with save false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using BRITEVEX.Android.Common;
using BRITEVEX.Android.Common.Google;
using BRITEVEX.Android.Galmeria;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Utils;
using SYDENOR.Common.Env;
using Xunit;

namespace Renvatra.Tests.Android
{
    /// <summary>
    /// Tests in the same xUnit collection run one after another, never in parallel with each other.
    /// </summary>
    [Collection("Android device")]
    public class AndroidGalmeriaServiceTests
    {
        /// <summary>
        /// Fixed Google Play services answers, so Initialize needs no real services: no ad-tracking
        /// limit, a null advertising id info and availability reported as true.
        /// </summary>
        private class PlayServices : IGooglePlayServices
        {
            public bool IsLimitAdTrackingEnabled => false;
            public Task<GoogleAdvertisingIdInfo> GetAdvertisingIdInfo() => Task.FromResult<GoogleAdvertisingIdInfo>(null);
            public int IsGooglePlayServicesAvailable() => 0;
            public bool CheckAvailability() => true;
        }

        [Fact]
        public async Task The_launch_push_coupon_waits_to_be_collected_and_a_tapped_push_coupon_is_handed_on_at_once()
        {
            // A folder unique to each run keeps settings from earlier runs out, and the finally
            // block deletes it even when an assertion fails.
            var dir = Path.Combine(Path.GetTempPath(), "renvatra-galmeria-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var storage = new FilePerKeyValueStorage(new SyncPclStorage.NET.SyncStorage().OpenDirectory(dir));
                var settings = new GalmeriaSettings(new AppSettings(new ApplicationSettingsProvider(storage)), new FakeDynamicConfig());
                // The launch intent carries message id 5 and coupon token LAUNCH, and the service
                // receives this activity in its constructor.
                var activity = new Activity { Intent = new Intent().PutExtra("messageId", 5L).PutExtra("coupon_token", "LAUNCH") };
                var androidEvents = new AndroidEventAggregator();
                var service = new AndroidGalmeriaService(activity, settings, androidEvents, new RootEventAggregator(), new PlayServices());
                var coupons = new List<(string, bool)>();
                // Keeps each coupon event in arrival order with its save flag, so the assertion
                // checks both order and flags.
                service.CouponReceived += (token, save) => coupons.Add((token, save));

                await service.Initialize();
                // Sends a second intent through the aggregator, as a tapped push arriving after
                // Initialize has completed.
                androidEvents.OnNewIntent.OnNext(new Intent().PutExtra("messageId", 6L).PutExtra("coupon_token", "TAPPED"));

                Assert.True(service.RegisteredForPush);
                Assert.Equal(new[] { ("LAUNCH", true), ("TAPPED", false) }, coupons);
                Assert.Equal("LAUNCH", service.GetCouponToken());
                // The first call returns the launch coupon and the second returns null, so reading
                // the token consumes it.
                Assert.Null(service.GetCouponToken());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
