/*
 * Watches every spin response from the state machine's MakeRequest state. On a level-up it sends
 * an analytics event, refreshes loyalty and personal offers together, and passes the remote
 * resource manager the still-locked game ids and the game that unlocks next. The handler is
 * subscribed at initialization and unsubscribed at dispose.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using RemoteResources;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Machines.Logic;
using BRITEVEX.Shared.PersonalOffers.Service;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups
{
		public class LevelUpRefreshComponent : SlotComponentBase
		{
				private readonly GameSession _gameSession;
				private readonly PersonalOffersService _personalOffersService;
				private readonly LoyaltyService _loyaltyService;
				private readonly IRemoteResourceManager<int, RemoteResource> _remoteResourceManager;
				private readonly RenvatraAnalytics _analytics;

				public LevelUpRefreshComponent(GameSession gameSession
					, PersonalOffersService personalOffersService
					, LoyaltyService loyaltyService
					, IRemoteResourceManager<int, RemoteResource> remoteResourceManager
					, RenvatraAnalytics analytics)
				{
						_gameSession = gameSession;
						_personalOffersService = personalOffersService;
						_loyaltyService = loyaltyService;
						_remoteResourceManager = remoteResourceManager;
						_analytics = analytics;
				}

				protected override void OnInitialize()
				{
						StateMachine.MakeRequest.ParamedEntered += HandleResponse;
				}

				protected override void OnDispose()
				{
						StateMachine.MakeRequest.ParamedEntered -= HandleResponse;
				}

				async private void HandleResponse(SpinResponseEx current, SpinResponseEx previous)
				{
						if (_gameSession.IsLevelUp(current))
						{
								_analytics.SendLevelUpEvent(current.UserStatus.Level);
								// Both refreshes start before either is awaited, so they run at
								// the same time; HandleLevelChange waits only for loyalty because
								// it reads the updated SocialStatus.
								var loyaltyUpdate = _loyaltyService.Update(true).ConfigureAwait(false);
								var offersReload = _personalOffersService.ReloadUserOffers().ConfigureAwait(false);
								await loyaltyUpdate;
								HandleLevelChange(current.UserStatus.Level, _loyaltyService.SocialStatus);
								await offersReload;
						}
				}

				public void HandleLevelChange(int userLevel, LoyaltyStatus loyaltyStatus)
				{
						// Locked games are the available, non-embedded games that the user cannot
						// open at this level and loyalty status.
						var lockedGames = _gameSession.Games.All
							.Where(g => g.IsAvailable && !g.IsEmbedded && !g.IsUnlocked(userLevel, loyaltyStatus))
							.ToList();

						var lockedGameIds = lockedGames.Select(r => r.GameId).ToList();

						// Candidates are the games found for the next level (level 10 when the
						// user reached 9); the first that is still locked and needs no app update
						// is chosen.
						var newUnlockedGamesByLevel = _gameSession.Games.FindByUnlockLevel(userLevel + 1);
						var nextGameModel = newUnlockedGamesByLevel.FirstOrDefault(g => lockedGameIds.Contains(g.GameId) && !g.AppUpdateRequired);

						// When no next game is found, false and game id 0 are passed.
						_remoteResourceManager.ProcessNewUnlockedBundles(lockedGameIds
								, nextGameModel != null
								, nextGameModel != null ? nextGameModel.GameId : 0
						);
				}
		}
}
