/*
 * TournamaniaPopupBehavior.DisplayIosCaution runs its callback only when the config's
 * show_apple_rules is true and the device platform is IOS. For each case, Shown builds a fresh
 * config and a proxy device and reports whether the callback ran.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Tournamania;
using DynamicConfig;
using DynamicConfigTokenizer.JSON;
using SYDENOR.Common.Env;
using Xunit;

namespace Renvatra.Tests.Lobby
{
    public class TournamaniaPopupBehaviorTests
    {
        // The device answers only its platform; nothing else of IDeviceInfo is read by the behaviour.
        public class Device : DispatchProxy
        {
            /// <summary>
            /// The platform the proxy answers, set through On after creation.
            /// </summary>
            public PlatformType Platform;

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                // A property getter is invoked under the name get_PlatformType; every other member
                // returns null.
                return targetMethod.Name == "get_PlatformType" ? Platform : null;
            }

            public static IDeviceInfo On(PlatformType platform)
            {
                // Create returns the proxy typed as the interface; the cast through object reaches
                // the Device instance to set its field.
                var device = Create<IDeviceInfo, Device>();
                ((Device)(object)device).Platform = platform;
                return device;
            }
        }

        private static IDynamicConfig Config(bool showAppleRules)
        {
            // The flag is written into the JSON as the literal true or false.
            var json = "{ \"tournamania\": { \"show_apple_rules\": " + (showAppleRules ? "true" : "false") + " } }";
            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(), new MemoryStream(Encoding.UTF8.GetBytes(json)));
            config.Build(new DynamicConfigOptions { Prefixes = new List<string>() });
            return config;
        }

        private static bool Shown(bool showAppleRules, PlatformType platform)
        {
            bool shown = false;
            // The callback only sets the flag, so shown stays false when the behaviour does not
            // call it.
            new TournamaniaPopupBehavior(Config(showAppleRules), Device.On(platform)).DisplayIosCaution(() => shown = true);
            return shown;
        }

        [Fact]
        public void The_apple_rules_caution_shows_only_on_iOS_and_only_when_the_config_asks_for_it()
        {
            // Both conditions have to hold: only iOS together with the config flag shows the
            // caution.
            Assert.True(Shown(true, PlatformType.IOS));
            Assert.False(Shown(true, PlatformType.Android));
            Assert.False(Shown(false, PlatformType.IOS));
        }
    }
}
