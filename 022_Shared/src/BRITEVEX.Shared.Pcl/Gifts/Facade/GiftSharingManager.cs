/*
 * Publishes in-game achievements to the player's social network wall. Share accepts a sharing
 * object, rejects sessions not in social login mode, and picks a builder by runtime type that
 * packs an action name, token and string parameters into SharingDetails. Most builders go through
 * ShareGift, which first obtains a gift and a coupon from the gift API. Promotions and jackpots
 * skip that step, and contests call the permission step directly. MakePostProcedure then checks
 * publish permission, using a persisted counter in the gamer settings to ask again only every
 * fifth attempt. MakeSocialPost tries an Open Graph post and, if the dialog is unavailable, falls
 * back to a feed post built from the scraped OG page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Core.Http;
using SYDENOR.Common;
using Core;
using SYDENOR.Common.Network;
using Evtero.Ext;
using SYDENOR.Common.Serialization;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Machines.Controllers.Popups;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Analytics.EventStreaming.Messages;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Events;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Gifts.Shop.Cycle;
using BRITEVEX.Shared.Social.Requests;
using XLog;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Settings;
using System.Text.RegularExpressions;

namespace BRITEVEX.Shared.Gifts.Facade
{
    public class GiftSharingManager
    {
        /// <summary>
        /// Composite format for the feed post's action list. The doubled braces are String.Format
        /// escapes, so with link L and name N it yields [{"link": "L","name": "N"}], a one-element
        /// JSON array.
        /// </summary>
        private const string FacebookActionData = "[{{\"link\": \"{0}\",\"name\": \"{1}\"}}]";
        private static readonly Logger Log = LogManager.Default.GetLogger("GiftSharingManager");

        private readonly GamerSettings _gamerSettings;
        private readonly SessionEventAggregator _eventAggregator;
        private readonly GameSession _gameSession;
        private readonly ISocialNetwork _socialNetwork;
        private readonly UriResolver _uriResolver;
        private readonly HttpService _httpService;
        private readonly RenvatraAnalytics _analytics;
        /// <summary>
        /// Gift API that ShareGift uses to create the gift tied to an event, and then the coupon
        /// whose token goes into the OG URL.
        /// </summary>
        private readonly IGiftApi _lobbyService;

        /// <summary>
        /// Only stores its collaborators; nothing is called until Share runs.
        /// </summary>
        public GiftSharingManager(GamerSettings gamerSettings, SessionEventAggregator eventAggregator, GameSession gameSession, ISocialNetwork socialNetwork,
            IGiftApi lobbyService, UriResolver uriResolver, HttpService httpService, RenvatraAnalytics analytics)
        {
            _gamerSettings = gamerSettings;
            _eventAggregator = eventAggregator;
            _gameSession = gameSession;
            _socialNetwork = socialNetwork;
            _lobbyService = lobbyService;
            _uriResolver = uriResolver;
            _httpService = httpService;
            _analytics = analytics;
        }

        /// <summary>
        /// Awaits the whole post chain, including any permission prompt, before firing the
        /// FacebookSharing event. Exceptions that the builders do not catch propagate to the
        /// caller.
        /// </summary>
        public async Task Share(SharingBase sharing)
        {
            // Every path below reads the social profile or calls the social network, so sessions
            // in any other mode are rejected before any logging or network call.
            if (_gameSession.LoginMode != LoginMode.SocialNetwork)
            {
                throw new InvalidOperationException("Sharing works only in social mode");
            }

            Log.Info(LogCategory.Feature | LogCategory.Social, string.Format("Sharing '{0}'...", sharing));

            // Branches are tested top to bottom and the first match wins. Because is also matches
            // derived types, a subtype placed after its base type would be routed to the base
            // type's builder. The three bonus types each reach their own PostDailyBonusAsync
            // overload, which the cast selects at compile time.
            if (sharing is DailyBonusSharing)
                await PostDailyBonusAsync((DailyBonusSharing) sharing);
            else if (sharing is RespinMegaBonusSharing)
                await PostDailyBonusAsync((RespinMegaBonusSharing) sharing);
            else if (sharing is GoldenSpinSharing)
                await PostDailyBonusAsync((GoldenSpinSharing) sharing);

            else if (sharing is LevelUpSharing)
                await PostLevelUpAsync((LevelUpSharing) sharing);

            else if (sharing is NInRowSharing)
                await PostNInRowAsync((NInRowSharing) sharing);
            else if (sharing is MiniBonusGameSharing)
                await PostScatterAsync((MiniBonusGameSharing) sharing);
            else if (sharing is BonusGameSharing)
                await PostBonusGameAsync((BonusGameSharing) sharing);

            else if (sharing is ContestWinSharing)
                await PostContestAsync((ContestWinSharing) sharing);

            else if (sharing is MegaWinSharing)
                await PostMegaWinAsync((MegaWinSharing) sharing);

            else if (sharing is MachineUnlockSharing)
                await PostMachineUnlockedAsync((MachineUnlockSharing) sharing);

            else if (sharing is LottoBonusSharing)
                await PostLottoBonusAsync((LottoBonusSharing) sharing);

            else if (sharing is LuckySpinSharing)
                await PostLuckySpinAsync((LuckySpinSharing) sharing);

            else if (sharing is SpecialPromotionSharing)
                await PostPromotion((SpecialPromotionSharing) sharing);

            else if (sharing is CompleteFreeSpinsSharing)
                await PostCompleteFreeSpinsAsync((CompleteFreeSpinsSharing) sharing);
            else if (sharing is BRITEVEX.Gifts.API.Sharing.Features.MachineJackpotSharing)
                await PostMachineJackpotAsync((BRITEVEX.Gifts.API.Sharing.Features.MachineJackpotSharing) sharing);
            else
                throw new NotSupportedException(string.Format("Sharing of type '{0}' is not supported",sharing.GetType().Name));

            // Reached whenever the builder returns normally. That includes cases where ShareGift
            // gives up on a null gift or coupon, and where a declined permission skips the post.
            // An unsupported type throws above and never gets here.
            _eventAggregator.FacebookSharing.OnNext(sharing.Event);

            Log.Info(LogCategory.Feature | LogCategory.Social, string.Format("Sharing '{0}' succeeded", sharing));
        }

        /// <summary>
        /// Goes through the gift and coupon step. Amount and multiplier use the fractional comma
        /// form, unlike the other builders, which use ToCommaSeparatedString.
        /// </summary>
        private async Task PostLuckySpinAsync(LuckySpinSharing sharing)
        {
            await ShareGift(new SharingDetails(
                eventName: sharing.Event,
                name: "win",
                token: "lucky_spin_game",
                publishParams: new Dictionary<string, string>{
                    {"user_name", _gameSession.SocialNetworkProfile.FirstName},
                    {"amount",sharing.Amount.ToCommaSeparatedStringWithFractional()},
                    {"multiplier",sharing.Multiplier.ToCommaSeparatedStringWithFractional()}
                }));
        }

        /// <summary>
        /// Promotions post without a gift or coupon. The event is always
        /// SharingEvent.SpecialPromotion rather than sharing.Event, and the coupon token passed on
        /// is empty.
        /// </summary>
        private async Task PostPromotion(SpecialPromotionSharing sharing)
        {
            var data = new Dictionary<string, string>
                    {
                        {"promo", sharing.PromoTypeString}
                    };

            // For PiggyMoreCoins the object must be a SpecialPiggyPromotionSharing; otherwise the
            // cast throws InvalidCastException and no post is made.
            if (sharing.PromoType == GamePromotion.PiggyMoreCoins)
            {
                data.Add("percent", ((SpecialPiggyPromotionSharing)sharing).Percentage.ToString());
            }

            // Only these promotion types carry the player's first name. Any other type sends just
            // promo, and the piggy case also sends percent.
            if (sharing.PromoType == GamePromotion.TurboSpecialBonus ||
                sharing.PromoType == GamePromotion.JumboFreeSpins ||
                sharing.PromoType == GamePromotion.JumboFreeCoins ||
                sharing.PromoType == GamePromotion.JumboFreeGifts ||
                sharing.PromoType == GamePromotion.Tournamania ||
                sharing.PromoType == GamePromotion.PiggyMoreCoins
                || sharing.PromoType == GamePromotion.TwoWhiteWedges)
            {
                data.Add("user_name", _gameSession.SocialNetworkProfile.FirstName);
            }

            await SharePromotion(new SharingDetails(
                eventName: SharingEvent.SpecialPromotion,
                name: "share",
                token: "special_promotion",
                publishParams: data));
        }

        /// <summary>
        /// The machine id is written with the invariant culture, so the m parameter has no
        /// culture-specific separators.
        /// </summary>
        private async Task PostMachineUnlockedAsync(MachineUnlockSharing sharing)
        {
            await ShareGift(new SharingDetails(
                eventName: sharing.Event,
                name: "unlock",
                token: "new_game",
                publishParams: new Dictionary<string, string>{
                    {"m", sharing.MachineId.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                    {"user_name", _gameSession.SocialNetworkProfile.FirstName}
                }));
        }

        /// <summary>
        /// Sends the same action and token as PostBonusGameAsync. Amount is the comma-formatted
        /// value, while coins and machine_id are invariant raw numbers, and m uses the current
        /// culture's ToString.
        /// </summary>
        private async Task PostScatterAsync(MiniBonusGameSharing sharing)
        {
            await ShareGift(new SharingDetails(
                eventName: sharing.Event,
                name: "master",
                token: "bonus_game",
                publishParams: new Dictionary<string, string>{
                    {"new", "1"},
                    { "amount", sharing.Coins.ToCommaSeparatedString() },
                    {"coins",sharing.Coins.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                    {"machine_id",sharing.GameId.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                    {"m",sharing.GameId.ToString()},
                    {"user_name", _gameSession.SocialNetworkProfile.FirstName}
                }));
        }

        /// <summary>
        /// Not async: it returns SharePromotion's task directly. Like promotions, it therefore
        /// skips the gift and coupon step and posts with an empty coupon token.
        /// </summary>
        private Task PostMachineJackpotAsync(BRITEVEX.Gifts.API.Sharing.Features.MachineJackpotSharing sharing)
        {
            return SharePromotion(new SharingDetails(
                eventName: sharing.Event,
                name: "hit",
                token: "jackpot",
                publishParams: new Dictionary<string, string>{
                    {"jp_name", sharing.JackpotName},
                    {"amount", sharing.WinAmount.ToCommaSeparatedString()},
                    {"user_name", _gameSession.SocialNetworkProfile.FirstName},
                    {"game", sharing.GameName}
                }));
        }

        /// <summary>
        /// Uses the same parameter set as PostScatterAsync, so regular and mini bonus games produce
        /// the same bonus_game post.
        /// </summary>
        private async Task PostBonusGameAsync(BonusGameSharing sharing)
        {
            await ShareGift(new SharingDetails(
                eventName: sharing.Event,
                name: "master",
                token: "bonus_game",
                publishParams: new Dictionary<string, string>{
                    {"new", "1"},
                    { "amount", sharing.Coins.ToCommaSeparatedString() },
                    {"coins",sharing.Coins.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                    {"machine_id",sharing.GameId.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                    {"m",sharing.GameId.ToString()},
                    {"user_name", _gameSession.SocialNetworkProfile.FirstName}
                }));
        }

        /// <summary>
        /// Builds the token from the row count; for example, Rows 7 gives count "seven" and token
        /// "seven_of_a_kind".
        /// </summary>
        private async Task PostNInRowAsync(NInRowSharing sharing)
        {
            string count = null;
            // Only counts 5 to 10 are mapped. For any other value count stays null, so the token
            // becomes "_of_a_kind" and the count parameter is null.
            switch (sharing.Rows)
            {
                case 5:count = "five"; break;
                case 6:count = "six";break;
                case 7:count = "seven"; break;
                case 8:count = "eight"; break;
                case 9:count = "nine"; break;
                case 10:count = "ten"; break;
            }

            string menu = @count + "_of_a_kind";

            await ShareGift(new SharingDetails(
                eventName: sharing.Event,
                name: "win",
                token: menu,
                publishParams: new Dictionary<string, string>
                {
                    {"action", "win"},
                    {"count", count},
                    {"user_name", _gameSession.SocialNetworkProfile.FirstName},
                }
                ));
        }

        /// <summary>
        /// Unlike most builders, this sends no user name or amount, only the new flag and the
        /// machine id.
        /// </summary>
        private async Task PostMegaWinAsync(MegaWinSharing sharing)
        {
            await ShareGift(new SharingDetails(
                 eventName: sharing.Event,
                 name: "grab",
                 token: "mega_win",
                 publishParams: new Dictionary<string, string>{
                    {"new", "1"},
                    {"machine_id", sharing.GameId.ToString(System.Globalization.CultureInfo.InvariantCulture)}
                 }));
        }

        /// <summary>
        /// Coins are sent only in comma-formatted form, under amount.
        /// </summary>
        private async Task PostLottoBonusAsync(LottoBonusSharing sharing)
        {
            await ShareGift(new SharingDetails(
                 eventName: sharing.Event,
                 name: "earn",
                 token: "lotto_bonus",
                 publishParams: new Dictionary<string, string>{
                    {"amount", sharing.Coins.ToCommaSeparatedString()},
                    {"user_name", _gameSession.SocialNetworkProfile.FirstName}
                 }));
        }

        /// <summary>
        /// Level is invariant-formatted, while coins use the comma form.
        /// </summary>
        private async Task PostLevelUpAsync(LevelUpSharing sharing)
        {
            await ShareGift(new SharingDetails(
                eventName: sharing.Event,
                name: "rise",
                token: "level_up",
                publishParams: new Dictionary<string, string>{
                    {"new", "1"},
                    {"level",sharing.Level.ToString(System.Globalization.CultureInfo.InvariantCulture)},
                    {"coins", sharing.Coins.ToCommaSeparatedString()},
                    {"user_name", _gameSession.SocialNetworkProfile.FirstName}
                }));
        }

        /// <summary>
        /// The daily bonus, respin mega bonus and golden spin overloads all post the same score
        /// action with token mega_bonus; only the sharing type differs.
        /// </summary>
        private async Task PostDailyBonusAsync(DailyBonusSharing sharing)
        {
            await ShareGift(new SharingDetails(
                eventName: sharing.Event,
                name: "score",
                token: "mega_bonus",
                publishParams: new Dictionary<string, string>{
                    { "amount", sharing.BonusAmount.ToCommaSeparatedString() },
                    {"user_name", _gameSession.SocialNetworkProfile.FirstName}
                }));
        }

        private async Task PostDailyBonusAsync(RespinMegaBonusSharing sharing)
        {
            await ShareGift(new SharingDetails
                (
                    eventName: sharing.Event,
                    name: "score",
                    token: "mega_bonus",
                    publishParams: new Dictionary<string, string>{
                        { "amount", sharing.BonusAmount.ToCommaSeparatedString() },
                        {"user_name", _gameSession.SocialNetworkProfile.FirstName}
                    }));
        }

        private async Task PostDailyBonusAsync(GoldenSpinSharing sharing)
        {
            await ShareGift(new SharingDetails
                (
                    eventName: sharing.Event,
                    name: "score",
                    token: "mega_bonus",
                    publishParams: new Dictionary<string, string>{
                        { "amount", sharing.BonusAmount.ToCommaSeparatedString() },
                        {"user_name", _gameSession.SocialNetworkProfile.FirstName}
                    }));
        }

        /// <summary>
        /// Contests call MakePostProcedure directly with an empty token, so no gift or coupon is
        /// requested and no trace line is written before the permission check.
        /// </summary>
        private async Task PostContestAsync(ContestWinSharing sharing)
        {
            await MakePostProcedure(new SharingDetails(
                eventName: sharing.Event,
                name: "win",
                token: "tournament",
                publishParams: new Dictionary<string, string>{
                    {"action","win"},
                    {"new","1"},
                    {"user_name", _gameSession.SocialNetworkProfile.FirstName},
                    {"amount", sharing.Coins.ToCommaSeparatedString()}
                }), string.Empty);
        }

        /// <summary>
        /// FreeSpinsCount goes through the same comma formatter as the win amount.
        /// </summary>
        private async Task PostCompleteFreeSpinsAsync(CompleteFreeSpinsSharing sharing)
        {
            await ShareGift(new SharingDetails(
                eventName: sharing.Event,
                name: "complete",
                token: "free_spins",
                publishParams: new Dictionary<string, string>{
                    {"amount",sharing.WinAmount.ToCommaSeparatedString()},
                    {"count",sharing.FreeSpinsCount.ToCommaSeparatedString()},
                    {"game",sharing.GameName},
                    {"user_name",_gameSession.SocialNetworkProfile.FirstName}
                }));
        }

        /// <summary>
        /// Makes two dependent API calls: the gift response supplies coupon_type, which the coupon
        /// call needs along with the social profile. A null from either ends the share after a
        /// warning, so Share still completes and fires its event.
        /// </summary>
        private async Task ShareGift(SharingDetails sharingDetails)
        {
            var giftResponse = await _lobbyService.CreateSharingVsGift(sharingDetails.Event).ConfigureAwait(false);
            if (giftResponse == null)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Social | LogCategory.Api, @"Couldn't create social sharing. Gift is null");
                return;
            }

            var couponResponse = await _lobbyService.CreateSharingCoupon(giftResponse.coupon_type, _gameSession.SocialNetworkProfile).ConfigureAwait(false);
            if (couponResponse == null)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Social | LogCategory.Api, @"Couldn't create social sharing. Sharing coupon is null");
                return;
            }

            // The counter logged here is read before MakePostProcedure may change it.
            Log.Trace(LogCategory.Feature | LogCategory.Social | LogCategory.Api, "Making wall sharing #" + _gamerSettings.CountOfWallSharingsMade.Value);
            await MakePostProcedure(sharingDetails, couponResponse.couponToken);
        }

        /// <summary>
        /// Promotion path: no gift or coupon is requested, so BuildOgUrl leaves out coupon_token
        /// for the empty token.
        /// </summary>
        private Task SharePromotion(SharingDetails sharingDetails)
        {
            Log.Trace(LogCategory.Feature | LogCategory.Social, "Making wall sharing #" + _gamerSettings.CountOfWallSharingsMade.Value);
            return MakePostProcedure(sharingDetails, string.Empty);
        }

        private async Task MakePostProcedure(SharingDetails sharingDetails, string token)
        {
            Log.Trace(LogCategory.Feature | LogCategory.ThirdParty | LogCategory.Social | LogCategory.Api, "MakePostProcedure: " + sharingDetails.Event);

            // If publish permission is already granted, the counter is left alone and the post
            // goes ahead.
            bool permissionsGranted = await _socialNetwork.HasPermission(SocialNetworkPermission.Publish);

            if (!permissionsGranted)
            {
                // The persisted counter limits permission prompts to one per five attempts.
                // Example: counter 0 prompts, and a refusal sets it to 1 and skips the post. Calls
                // at 1 to 4 post without asking and raise it to 5, and the call at 5 prompts
                // again. A grant resets it to 0 and posts.
                if (_gamerSettings.CountOfWallSharingsMade.Value % 5 == 0)
                {
                    Log.Info(LogCategory.Feature | LogCategory.ThirdParty | LogCategory.Social | LogCategory.Api, "Asking sharing permission...");
                    bool granted = await _socialNetwork.AquirePermission("share", SocialNetworkPermission.Publish);
                    if (granted)
                    {
                        _gamerSettings.CountOfWallSharingsMade.Value = 0;
                    }
                    else
                    {
                        _gamerSettings.CountOfWallSharingsMade.Value = _gamerSettings.CountOfWallSharingsMade.Value + 1;
                        return; //don't share this time. Post is pending until permission is granted 
                    }
                }
                else
                {
                    // Between prompts the post still goes ahead even though publish permission is
                    // missing; the counter only records the attempt.
                    _gamerSettings.CountOfWallSharingsMade.Value = _gamerSettings.CountOfWallSharingsMade.Value + 1;
                }
            }

            await MakeSocialPost(sharingDetails, token);
        }

        /// <summary>
        /// Returns true only for the Success status, so a feed fallback counts as false even if the
        /// wall post went through.
        /// </summary>
        private async Task<bool> MakeSocialPost(SharingDetails sharingDetails, string coupon)
        {
            Log.Trace(LogCategory.ThirdParty | LogCategory.Social, "MakeSocialPost: " + sharingDetails.Event);

            //#1 Try to post via OG Action
            var ogUrl = BuildOgUrl(sharingDetails, coupon);
            // BuildOgUrl must run first. MakeSocialPostViaOg then stores that URL back into
            // UrlParameters under UrlParamName, so the URL built here, which is also reused for
            // the feed fallback, does not contain itself.
            var status = await MakeSocialPostViaOg(sharingDetails, ogUrl);

            Log.Trace(LogCategory.ThirdParty | LogCategory.Social, "MakeSocialPost: After posting via OG" + sharingDetails.Event);

            // The feed fallback runs only when the OG dialog is unavailable; every other outcome
            // ends the share here.
            if (status == OgSharingResult.FailedDialogUnavailable)
            {
                //#2 Post via feed share dialog
                await MakeSocialPostViaFeedDialog(sharingDetails, ogUrl);
            }

            var success = (status == OgSharingResult.Success);
            return success;
        }

        /// <summary>
        /// Maps ShareImpl's flag. True means the dialog was unavailable. False covers both a
        /// completed post and a handled failure such as no response, and all of these are reported
        /// as Success.
        /// </summary>
        private async Task<OgSharingResult> MakeSocialPostViaOg(SharingDetails sharingDetails, string redirectUrl)
        {
            OgSharingResult status;

            Log.Trace(LogCategory.ThirdParty | LogCategory.Social | LogCategory.Api, "Posting via OG ...");

            // Mutates the caller's SharingDetails, so PostOg receives the composed URL inside the
            // same parameter map.
            sharingDetails.UrlParameters[sharingDetails.UrlParamName] = redirectUrl;

            var share = await ShareImpl(sharingDetails);

            if (share)
                status = OgSharingResult.FailedDialogUnavailable;
            else
                status = OgSharingResult.Success;

            return status;
        }

        /// <summary>
        /// Query layout: the composer path, then ogt set to UrlParamName, then coupon_token when
        /// non-blank, then each UrlParameters entry in enumeration order.
        /// </summary>
        private string BuildOgUrl(SharingDetails sharingDetails, string couponToken)
        {
            var builder = new UriQueryBuilder(_uriResolver.GetOgComposerPath());

            builder.AppendArgument("ogt", sharingDetails.UrlParamName);
            builder.AppendArgumentIf(!string.IsNullOrWhiteSpace(couponToken), "coupon_token", couponToken);

            foreach (KeyValuePair<string, string> pair in sharingDetails.UrlParameters)
            {
                builder.AppendArgument(pair.Key, pair.Value);
            }

            return builder.Build();
        }

        /// <summary>
        /// Returns true only when the network reports the dialog as unavailable, which is the
        /// signal for the feed fallback. A normal post, a missing response and other social errors
        /// all return false. Exceptions of any other type propagate up to Share.
        /// </summary>
        private async Task<bool> ShareImpl(SharingDetails sharingDetails)
        {
            try
            {
                await _socialNetwork.PostOg(sharingDetails.OgAction, sharingDetails.UrlParameters, sharingDetails.UrlParamName);
                // OG_SHARE is logged both here after a completed post and below when the dialog is
                // unavailable.
                _analytics.LogEvent(() => new FacebookShareEvent(sharingDetails.Event.ToString(), "OG_SHARE", "0"));
            }
            catch (NoResponseException)
            {
                return false;
            }
            catch (SocialNetworkException ex)
            {
                if (ex.ErrorType == SocialErrorType.DialogUnavailable)
                {
                    _analytics.LogEvent(() => new FacebookShareEvent(sharingDetails.Event.ToString(), "OG_SHARE", "0"));
                    return true;
                }

                // Other social network errors are logged as warnings and fall through to return
                // false.
                Log.Warn(LogCategory.ThirdParty | LogCategory.Social | LogCategory.Api, "Could't create social sharing. Social network error", ex);
            }

            return false;
        }

        /// <summary>
        /// Fetches the OG page for the same URL with feed=1 appended, scrapes its meta tags, and
        /// posts them to the wall directly. Every exception is caught here, so this fallback never
        /// throws to Share. A missing response is ignored with no log or analytics.
        /// </summary>
        private async Task MakeSocialPostViaFeedDialog(SharingDetails sharingDetails, string ogUrl)
        {
            Log.Trace(LogCategory.Network | LogCategory.Feature | LogCategory.Social, "Posting via Feed ...");

            try
            {
                HttpResponse<string> response =
                    await
                        _httpService.GetStringResponse(HttpMethod.Get, ogUrl + "&feed=1")
                            .ConfigureAwait(false);
                string ogPageContent = response.GetResult();

                // Captures property and content from each self-closing meta tag whose attributes
                // appear in that order; the lazy content group also spans line breaks. A property
                // that appears twice makes ToDictionary throw ArgumentException, which lands in
                // the general handler below.
                Dictionary<string, string> ogProperties = Regex
                    .Matches(ogPageContent, "<meta\\s+property=\"(.+?)\"\\s+content=\"((.|[\\n\\r])*?)\"\\s*\\/>")
                    .OfType<Match>()
                    .ToDictionary(match => match.Groups[1].Value, match => match.Groups[2].Value);

                // Missing tags read as empty strings, so the message is still built from a partial
                // page.
                Func<string, string> properties = key =>
                    {
                        string value;
                        if (!ogProperties.TryGetValue(key, out value))
                        {
                            return string.Empty;
                        }
                        return value;
                    };
                // Caption is three spaces rather than empty. Title and url fill both their own
                // fields and the action JSON.
                PostToWallMessage message = new PostToWallMessage()
                {
                    UserId = _gameSession.SocialNetworkProfile.Id,
                    Title = properties("og:title"),
                    PictureUrl = properties("og:image"),
                    LinkUrl = properties("og:url"),
                    Caption = "   ",
                    Description = properties("og:description"),
                    Action = string.Format(FacebookActionData, properties("og:url"), properties("og:title"))
                };
                await _socialNetwork.PostToWall(message, true).ConfigureAwait(false);
                // FEED_SHARE is logged only after PostToWall returns without throwing.
                _analytics.LogEvent(() => new FacebookShareEvent(sharingDetails.Event.ToString(), "FEED_SHARE", "0"));
            }
            catch (NoResponseException)
            {
            }
            catch (AppException ex)
            {
                // Handled before the general catch. It counts as FEED_SHARE_DECLINED like other
                // errors, but logs a warning instead of an error.
                Log.Warn(LogCategory.Network | LogCategory.Feature | LogCategory.Social, "Could't create social permissionless sharing. Social network error", ex);
                _analytics.LogEvent(() => new FacebookShareEvent(sharingDetails.Event.ToString(), "FEED_SHARE_DECLINED", "0"));
            }
            catch (Exception ex)
            {
                // Any other exception, such as a failed page fetch or the duplicate-key case
                // above, logs an error and a declined share.
                Log.Error(LogCategory.Network | LogCategory.Feature | LogCategory.Social, "Get open graph data failed", ex);
                _analytics.LogEvent(() => new FacebookShareEvent(sharingDetails.Event.ToString(), "FEED_SHARE_DECLINED", "0"));
            }
        }
    }
}
