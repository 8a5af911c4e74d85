/*
 * Checks the remote-API model builders for time bonuses, special-bonus settings and star-dice
 * rolls, a personal offer's expiry, and how the VIP chat service handles a refused post and
 * realtime messages. The builders take DTOs deserialised from JSON with Newtonsoft, so each test
 * also covers the DTO field names. When a needed part is absent, the builders return the shared
 * Empty instance instead of a partial model. The chat tests drive VipChatService with a scripted
 * API fake and with a notifier whose events the test raises.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.TimeBonuses.API.Model.SpecialBonus.Settings;
using BRITEVEX.TimeBonuses.API.Model.StarDiceBonus.Roll;
using BRITEVEX.TimeBonuses.API.Model.GetInfo;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Settings;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.StarDice.Roll;
using BRITEVEX.TimeBonuses.RemoteApi.ModelBuilders;
using BRITEVEX.TimeBonuses.RemoteApi.ModelBuilders.SpecialBonus;
using BRITEVEX.TimeBonuses.RemoteApi.ModelBuilders.StarDiceBonus;
using Newtonsoft.Json;
using VipChat.Model;
using VipChat.Service;
using VipChat.Service.Api;
using VipChat.Service.Dto;
using XLog;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class FeatureServiceTests
    {
        /// <summary>
        /// The log configuration is set only when none exists yet, so one that another test class
        /// has already set is not replaced.
        /// </summary>
        static FeatureServiceTests()
        {
            // the app sets the log configuration at start; the builders log through its categories
            if (LogManager.Default.Config == null)
                LogManager.Init(new LogConfig(null));
        }

        [Fact]
        public void A_time_bonus_is_ready_as_the_servers_info_says()
        {
            var dto = JsonConvert.DeserializeObject<TimeBonusesInfoResponseDto>(
                "{\"currentBonus\":{\"bonusTypeId\":8,\"extra\":false,\"ready\":true}," +
                "\"specialBonusInfo\":{\"collectedCount\":2,\"timeToNextBonusInSec\":600}," +
                "\"lottoBonusInfo\":{\"numberOfConsecutiveDays\":3,\"requiredNumberOfDays\":7,\"timeToNextBonusInDays\":4}}");

            var info = new TimeBonusesModelBuilder().BuildInfoModel(dto);

            Assert.True(info.CurrentBonus.IsReady);
            // bonusTypeId 8 in the JSON is expected to come out as BonusTypeId.SpecialBonus.
            Assert.Equal(BonusTypeId.SpecialBonus, info.CurrentBonus.BonusTypeId);
            // NextBonusTime is now plus timeToNextBonusInSec (600). The upper bound is read after
            // the build, so the value cannot exceed it, and the lower bound of 590 leaves ten
            // seconds of slack for the clock to move.
            Assert.InRange(info.SpecialBonus.NextBonusTime, DateTime.UtcNow.AddSeconds(590), DateTime.UtcNow.AddSeconds(600));
            Assert.Equal(7, info.LottoBonus.RequiredNumberOfDays);
        }

        [Fact]
        public void Time_bonus_info_missing_a_part_is_empty()
        {
            var dto = JsonConvert.DeserializeObject<TimeBonusesInfoResponseDto>(
                "{\"currentBonus\":{\"bonusTypeId\":8,\"ready\":true},\"specialBonusInfo\":{\"collectedCount\":1}}");

            Assert.Same(TimeBonusesInfoModel.Empty, new TimeBonusesModelBuilder().BuildInfoModel(dto));
        }

        [Fact]
        public void Special_bonus_settings_take_turbo_club_ratio_and_coins_from_the_server()
        {
            // Trace: the "turbo" interval multiplier 2.5 gives IsTurboAvailable and
            // TurboMultiplier 2.5. The skuId 0 unit gives BonusWinValue 5000, and its "clubRatio"
            // 1.5 gives ClubMultiplier. The skuId 37 unit's amount of 3 is not taken as the win
            // value. IsRecentPayer stays false.
            var dto = JsonConvert.DeserializeObject<SpecialBonusSettingsDto>(
                "{\"intervalInfo\":{\"intervalInSec\":10800,\"intervalMultipliers\":[{\"name\":\"turbo\",\"value\":2.5}]}," +
                "\"skuUnits\":[{\"skuId\":37,\"skuData\":{\"amount\":3}},{\"skuId\":0,\"skuData\":{\"amount\":5000}," +
                "\"multiplierInfos\":[{\"name\":\"clubRatio\",\"value\":1.5}]}]}");

            // Build returns a less specific type, so the result is cast to reach the settings
            // properties.
            var settings = (SpecialBonusSettingsModel)new SpecialBonusSettingsModelBuilder().Build(dto);

            Assert.True(settings.IsTurboAvailable);
            Assert.Equal(2.5, settings.TurboMultiplier);
            Assert.False(settings.IsRecentPayer);
            Assert.Equal(5000, settings.BonusWinValue);
            Assert.Equal(1.5, settings.ClubMultiplier);
            Assert.Equal(10800, settings.IntervalInSec);
        }

        [Fact]
        public void Special_bonus_settings_without_a_coins_unit_are_empty()
        {
            var dto = JsonConvert.DeserializeObject<SpecialBonusSettingsDto>(
                "{\"intervalInfo\":{\"intervalInSec\":10800,\"intervalMultipliers\":[]},\"skuUnits\":[{\"skuId\":37,\"skuData\":{\"amount\":3}}]}");

            Assert.Same(SpecialBonusSettingsModel.Empty, new SpecialBonusSettingsModelBuilder().Build(dto));
        }

        [Fact]
        public void A_star_dice_roll_gives_its_face_and_the_special_bonus_and_total_coins()
        {
            // The roll keeps its two sku lists apart: specialBonusSkuUnits gives
            // SpecialBonusAmount 1000, totalSkuUnits gives CoinsAmount 4000, and winFace supplies
            // the face id 3 and the multiplier 4.
            var dto = JsonConvert.DeserializeObject<StarDiceBonusRollDto>(
                "{\"bonusId\":\"b-7\",\"winFace\":{\"id\":3,\"multiplier\":4}," +
                "\"specialBonusSkuUnits\":[{\"skuId\":0,\"skuData\":{\"amount\":1000}}],\"totalSkuUnits\":[{\"skuId\":0,\"skuData\":{\"amount\":4000}}]}");

            var roll = (StarDiceBonusRollModel)new StarDiceBonusRollModelBuilder().Build(dto);

            Assert.Equal("b-7", roll.BonusId);
            Assert.Equal(3, roll.WinFaceId);
            Assert.Equal(4, roll.Multiplier);
            Assert.Equal(1000, roll.SpecialBonusAmount);
            Assert.Equal(4000, roll.CoinsAmount);
        }

        [Fact]
        public void A_personal_offer_past_its_end_time_has_expired()
        {
            PersonalOfferModel Offer(DateTime end) =>
                new PersonalOfferModel("o1", 5, PersonalOfferType.Unknown, false, end, 1, TriggerType.Unknown, 1, 0, "t1");

            // HasExpired compares the end time with the current UTC time: one second in the past
            // counts as expired, five minutes ahead does not.
            Assert.True(Offer(DateTime.UtcNow.AddSeconds(-1)).HasExpired);
            Assert.False(Offer(DateTime.UtcNow.AddMinutes(5)).HasExpired);
        }

        /// <summary>
        /// Inbox c1 has manager m1 and 2 unread messages. PostMessage fails with PostError when one
        /// is set and otherwise returns message s1.
        /// </summary>
        private class ChatApi : IVipChatApi
        {
            public Exception PostError;
            public string UserId => "u1";
            public Task<InboxData> GetInbox() => Task.FromResult(new InboxData { id = "c1", managerId = "m1", unreadMessageCount = 2 });
            public Task<ManagerInfoData> GetManagerInfo(string managerId) => Task.FromResult(new ManagerInfoData { name = "Ann" });
            public Task<IEnumerable<MessageData>> GetChatMessages(string chatId, long offset, long count) => Task.FromResult(Enumerable.Empty<MessageData>());
            public Task<MessageData> PostMessage(string chatId, string message) =>
                PostError != null ? Task.FromException<MessageData>(PostError) : Task.FromResult(new MessageData { id = "s1", ts = 5 });
            public Task<DummyResponse> PostMessageRead(string chatId, string messageId) => Task.FromResult(new DummyResponse());
        }

        /// <summary>
        /// Each event starts with a no-op handler, so Receive can raise MessageReceived even when
        /// nothing has subscribed.
        /// </summary>
        private class Notifier : IVipChatRealtimeNotifier
        {
            public event Action<MessageData> MessageReceived = _ => { };
            public event Action<string> MessageRemoved = _ => { };
            public event Action<ManagerInfoData> ManagerInfoChanged = _ => { };
            public event Action<int> UnreadMessageCountChanged = _ => { };
            public void Receive(MessageData message) => MessageReceived(message);
        }

        [Fact]
        public async Task A_chat_message_the_server_refuses_is_marked_failed_under_its_temporary_id()
        {
            // No notifier is given, since this test only exercises posting.
            var service = new VipChatService(null, new ChatApi { PostError = new InvalidOperationException("down") });
            string updatedId = null;
            MessageData updated = null;
            service.MessageStatusUpdated += (id, m) => { updatedId = id; updated = m; };

            // The test expects the message to stay in Messages after the failed post, marked
            // Failed. MessageStatusUpdated passes that same object with the id it already carries,
            // because no server id comes back.
            await service.PostMessage("hello");

            var sent = Assert.Single(service.Messages);
            Assert.Equal(MessageStatus.Failed, sent.status);
            Assert.Same(sent, updated);
            Assert.Equal(sent.id, updatedId);
            Assert.Equal(MessageOwners.User, service.GetMessageOwner(sent));
        }

        [Fact]
        public async Task Realtime_chat_messages_count_only_once_the_inbox_has_arrived()
        {
            var notifier = new Notifier();
            var service = new VipChatService(notifier, new ChatApi());

            // This message arrives before RequestInbox and is expected to be dropped, which leaves
            // only m-1 in Messages.
            notifier.Receive(new MessageData { id = "early", senderId = "m1", text = "hi" });
            await service.RequestInbox();
            notifier.Receive(new MessageData { id = "m-1", senderId = "m1", text = "welcome" });

            var message = Assert.Single(service.Messages);
            Assert.Equal("m-1", message.id);
            // The sender m1 matches the inbox's managerId, so the message is attributed to the
            // manager.
            Assert.Equal(MessageOwners.Manager, service.GetMessageOwner(message));
            // The count stays at the inbox's 2; the message received after the inbox does not add
            // to it.
            Assert.Equal(2, service.UnreadMessageCount);
        }
    }
}
