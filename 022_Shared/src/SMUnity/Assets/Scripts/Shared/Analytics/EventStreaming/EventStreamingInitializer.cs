/*
 * Attaches per-user session fields to the event stream after login and removes them on disposal.
 * Init subscribes to login notifications. Each GameSession received seeds the stream with the
 * numeric user id and sets eleven variables: some are fixed strings, and some are delegates that
 * read the session or loyalty status when they are evaluated. Dispose clears those same eleven
 * variables.
 */
using System;
using Autofac;
using EventStreaming;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.TotalRewardsSocial.UI;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Shared.Analytics.EventStreaming
{
    public class EventStreamingInitializer : IDisposable
    {
        private readonly IEventStreaming _eventStreaming;
        private readonly SessionEventAggregator _eventAggregator;
        private readonly IComponentContext _componentContext;

        private LoyaltyService _loyaltyService;
        
        /// <summary>
        /// Resolved from the container on first use and then cached, so the loyalty service is not
        /// needed until a tier or status variable is first read.
        /// </summary>
        private LoyaltyService LoyaltyService
        {
            get { return _loyaltyService ?? (_loyaltyService = _componentContext.Resolve<LoyaltyService>()); }
        }

        public EventStreamingInitializer(IEventStreaming eventStreaming,
            SessionEventAggregator eventAggregator, IComponentContext componentContext)
        {
            _eventStreaming = eventStreaming;
            _eventAggregator = eventAggregator;
            _componentContext = componentContext;
        }

        public void Init()
        {
            _eventAggregator
                .UserLoggedInReplay
                .WeakSubscribe(this, (o, v) => o.InitGameSession(v));
        }

        private void InitGameSession(GameSession gameSession)
        {
            long userId;
            // TryParse leaves userId at 0 on failure, so "12345" seeds 12345, while a non-numeric
            // or null id seeds 0.
            long.TryParse(gameSession.Session.UserId, out userId);
            _eventStreaming.Seed = userId;
            
            _eventStreaming.SetVariable(EventFields.LoginMode, gameSession.LoginMode.ToString());
            _eventStreaming.SetVariable(EventFields.SessionId, gameSession.Session.SessionId);
            _eventStreaming.SetVariable(EventFields.UserId, gameSession.Session.UserId);
            _eventStreaming.SetVariable(EventFields.UserSnId, gameSession.Session.UserSnId);
            _eventStreaming.SetVariable(EventFields.ClientType, ((int)gameSession.Session.ClientType).ToString());
            // Read when the variable is evaluated, so level, balance and xp follow the current
            // UserInfo and fall back to "0" while it is null.
            _eventStreaming.SetVariable(EventFields.UserLevel, () => gameSession.UserInfo != null ? gameSession.UserInfo.level.ToString() : "0");
            _eventStreaming.SetVariable(EventFields.UserBalance, () => gameSession.UserInfo != null ? gameSession.UserInfo.balance.ToString() : "0");
            _eventStreaming.SetVariable(EventFields.UserXp, () => gameSession.UserInfo != null ? gameSession.UserInfo.experience.ToString() : "0");
            // TierId sends the status as its numeric enum value, while UserStatus and UserTier
            // both send the same status name.
            _eventStreaming.SetVariable(EventFields.TierId, () => ((int) LoyaltyService.SocialStatus).ToString());
            _eventStreaming.SetVariable(EventFields.UserStatus, () => LoyaltyService.SocialStatus.ToStatusName());
            _eventStreaming.SetVariable(EventFields.UserTier, () => LoyaltyService.SocialStatus.ToStatusName());
        }

        public void Dispose()
        {
            // Seed keeps the last user id; only the eleven variables are cleared.
            _eventStreaming.ClearVariable(EventFields.LoginMode);
            _eventStreaming.ClearVariable(EventFields.SessionId);
            _eventStreaming.ClearVariable(EventFields.UserId);
            _eventStreaming.ClearVariable(EventFields.UserSnId);
            _eventStreaming.ClearVariable(EventFields.ClientType);
            _eventStreaming.ClearVariable(EventFields.UserLevel);
            _eventStreaming.ClearVariable(EventFields.UserBalance);
            _eventStreaming.ClearVariable(EventFields.UserXp);
            _eventStreaming.ClearVariable(EventFields.TierId);
            _eventStreaming.ClearVariable(EventFields.UserStatus);
            _eventStreaming.ClearVariable(EventFields.UserTier);
        }
    }
}
