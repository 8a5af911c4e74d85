/*
 * Two small rules are checked with stubs. GiftAfterPurchaseSettings decides whether the user's
 * level is high enough for the tutorial, reading the level from a stub user provider and the
 * minimum from an in-memory JSON config. TemplateTextBuilder fills "{...}" tokens with named
 * values. The Config helper turns a JSON string into a built dynamic config, so each test supplies
 * only the keys it needs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BRITEVEX.Shared.Factory.Tokenized;
using BRITEVEX.Shared.Settings;
using DynamicConfig;
using DynamicConfigTokenizer.JSON;
using Xunit;

namespace Renvatra.Tests.Jobs
{
    // Small rules: the gift-after-purchase tutorial's level, the gift message's template.
    public class SmallRulesTests
    {
        /// <summary>
        /// Stub user provider: only UserLevel can be set, and it is the member the tests change;
        /// the other members return empty strings or zero.
        /// </summary>
        internal sealed class UserInfo : BRITEVEX.Contracts.UserInfo.IUserInfoProvider
        {
            public int UserLevel { get; set; }
            public string Experience => "";
            public string XpToNextLevel => "";
            public float Progress => 0;
            public string NextLevelReward => "";
            public event Action ProgressChanged = () => { };
        }

        /// <summary>
        /// Parses the JSON from a UTF-8 memory stream and builds it with an empty prefix list
        /// before returning it.
        /// </summary>
        internal static IDynamicConfig Config(string json)
        {
            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(), new MemoryStream(Encoding.UTF8.GetBytes(json)));
            config.Build(new DynamicConfigOptions { Prefixes = new List<string>() });
            return config;
        }

        [Fact]
        public void GiftAfterPurchaseTutorial_NeedsTheConfiguredLevel_AndWaitsForTheServerWithoutIt()
        {
            // Both settings objects share this one user, so changing UserLevel below changes what
            // each of them reports without rebuilding them.
            var user = new UserInfo { UserLevel = 12 };
            var configured = new GiftAfterPurchaseSettings(null,
                Config("{\"gift_after_purchase\":{\"tutorial_min_level\":12}}"), null, null, user);
            var missing = new GiftAfterPurchaseSettings(null, Config("{\"gift_after_purchase\":{}}"), null, null, user);

            // With tutorial_min_level 12, level 12 passes and 11 fails, so the check includes the
            // configured level.
            Assert.True(configured.IsLevelHightEnoughtForTutorial);
            user.UserLevel = 11;
            Assert.False(configured.IsLevelHightEnoughtForTutorial);
            user.UserLevel = 998;
            // Without the key, 998 fails and 999 passes, so the level needed falls back to 999.
            Assert.False(missing.IsLevelHightEnoughtForTutorial);
            user.UserLevel = 999;
            Assert.True(missing.IsLevelHightEnoughtForTutorial);
        }

        // UserBonusController fills a gift's dynamic message ("{...}" tokens) with the gift's values.
        [Fact]
        public void TemplateText_FillsEveryToken_AndAMissingTokenThrows()
        {
            // Each name between '{' and '}' is replaced by the value given to With for that name.
            var text = new TemplateTextBuilder("Hi {userName}, {bonusValue} coins for you!", '{', '}')
                .With("userName", "Ann").With("bonusValue", "1,000").Build();
            Assert.Equal("Hi Ann, 1,000 coins for you!", text);

            // A token left without a value throws, and so does an opening '{' that is never
            // closed.
            Assert.Throws<InvalidOperationException>(() =>
                new TemplateTextBuilder("Hi {userName}, {bonusValue} coins for you!", '{', '}').With("userName", "Ann").Build());
            Assert.Throws<InvalidOperationException>(() =>
                new TemplateTextBuilder("Hi {userName", '{', '}').With("userName", "Ann").Build());
        }
    }
}
