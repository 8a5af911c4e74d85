/*
 * Gathers three groups of client code: the collectibles server calls, slot events with typed
 * payloads, and sku reward models. CollectiblesApi pairs an RpcAddress with a delegate that builds
 * request fields from the game session, and hands both to the request conveyor, which returns the
 * task. CollectiblesApiStub satisfies the same interface but performs no work. SimpleEventWithId
 * carries a non-empty string id and an optional IEventData payload, and its static helpers match
 * events by id and cast the payload to the type the caller asks for. SkuModel pairs a sku id
 * string with a SkuDataModelBase subtype; callers downcast that data, and SkuModelExtensions sums
 * amounts across arrays of models.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using SYDENOR.Common.Dal.Communicators;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.SlotoCards.API.API;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.SlotoCards.API.Model.Dto;
using SYDENOR.Common.Dto;
using SYDENOR.Common.Dal.Model.UniformRequest;
using Core.Http;
using Evtero.Actions.Interval;
using BRITEVEX.SlotEventDispatcher;
using Core.Controllers.Infra.Events;
using BRITEVEX.SlotEventDispatcher.EventData;
using ReelsEngine.BaseGame;
using BRITEVEX.SkuHandler.API.Model;
using BRITEVEX.SkuHandler.API.Model.Data;
using XLog;

#region Assets/Scripts/Client/Features/SlotoCards/API/CollectiblesApi.cs

namespace BRITEVEX.SlotoCards.API.API
{
	/// <summary>
	/// Every public method follows the same path. It builds a Func that returns UniformRequest
	/// fields with user and session id plus any call-specific fields, then returns the conveyor's
	/// task for the matching RpcAddress.
	/// </summary>
	public class CollectiblesApi : ICollectiblesApi
	{
		private readonly IGameSession _gameSession;
		private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;
		private readonly IRequestConveyor _requestConveyor;

		/// <summary>
		/// Dependencies are stored without null checks. A null conveyor fails as soon as a method
		/// is called. A null session or profile provider fails only when the conveyor invokes a
		/// config delegate.
		/// </summary>
		public CollectiblesApi(IGameSession gameSession, ISocialNetworkProfileProvider socialNetworkProfileProvider,
			IRequestConveyor requestConveyor)
		{
			_gameSession = gameSession;
			_socialNetworkProfileProvider = socialNetworkProfileProvider;
			_requestConveyor = requestConveyor;
		}

		/// <summary>
		/// Fixed routes are built once per type as static fields. Album routes further down are
		/// built per call because the album id is part of the path.
		/// </summary>
		private static readonly RpcAddress GetCollectiblesPaymentBannerRpc = new RpcAddress(
			ServerCommunicator.Collectibles, "paymentCardPackagesInfo");

		/// <summary>
		/// The ids are joined into one comma-separated value, e.g. {12, 40} becomes "12,40". An
		/// empty array gives an empty string, and a null array passes null to WithField. Like the
		/// other banner and package calls, it passes RequestExecutionParams(true) and a null last
		/// argument.
		/// </summary>
		public Task<PaymentBannerDto> GetPaymentBannersInfo(long[] ids)
		{
			// The lambda reads UserId and SessionId only when invoked, so it sends the session
			// values current at that moment, not those at call time.
			Func<object> configFunc = () => new UniformRequest().WithUserIdUnderscore(_gameSession.UserId)
				.WithSessionIdUnderscore(_gameSession.SessionId)
				.WithField("page_attribute_ids", ids != null ? string.Join(",", ids) : null).Fields;
			return _requestConveyor.MakeRequest<PaymentBannerDto>(GetCollectiblesPaymentBannerRpc, configFunc,
				new RequestExecutionParams(true), null);
		}

		/// <summary>
		/// Separate static address for the offer route; only its route name differs from the
		/// payment banner address.
		/// </summary>
		private static readonly RpcAddress GetCollectiblesPOBannerRpc = new RpcAddress(
			ServerCommunicator.Collectibles, "offerCardPackagesInfo");

		/// <summary>
		/// Same flow as GetPaymentBannersInfo, except the ids are sent under "offer_ids".
		/// </summary>
		public Task<PersonalOfferBannerDto> GetPersonalOfferBannersInfo(long[] ids)
		{
			Func<object> configFunc = () => new UniformRequest().WithUserIdUnderscore(_gameSession.UserId)
				.WithSessionIdUnderscore(_gameSession.SessionId)
				.WithField("offer_ids", ids != null ? string.Join(",", ids) : null).Fields;
			return _requestConveyor.MakeRequest<PersonalOfferBannerDto>(GetCollectiblesPOBannerRpc, configFunc,
				new RequestExecutionParams(true), null);
		}

		/// <summary>
		/// Uses the same route name as GetCollectiblesPackagesInfoRpc further down, and both send
		/// "package_ids". The response is read here as PersonalOfferBannerDto and there as
		/// AllPackagesInfoDto.
		/// </summary>
		private static readonly RpcAddress GetCollectiblesPOV2BannerRpc = new RpcAddress(
			ServerCommunicator.Collectibles, "masterCardPackagesInfo");

		/// <summary>
		/// Same flow as the other banner calls, with the joined ids sent under "package_ids".
		/// </summary>
		public Task<PersonalOfferBannerDto> GetPersonalOfferV2BannersInfo(long[] ids)
		{
			Func<object> configFunc = () => new UniformRequest().WithUserIdUnderscore(_gameSession.UserId)
				.WithSessionIdUnderscore(_gameSession.SessionId)
				.WithField("package_ids", ids != null ? string.Join(",", ids) : null).Fields;
			return _requestConveyor.MakeRequest<PersonalOfferBannerDto>(GetCollectiblesPOV2BannerRpc, configFunc,
				new RequestExecutionParams(true), null);
		}

		/// <summary>
		/// Built with RequestPlacement.Data, which the banner addresses above do not pass.
		/// </summary>
		private static readonly RpcAddress GiftCardRpc = new RpcAddress(
			ServerCommunicator.Collectibles, "giftCard", RequestPlacement.Data);

		/// <summary>
		/// The sender's first and last name come from the social network profile when the delegate
		/// runs, so NetworkProfile must be set by then. The card ids are joined, e.g. {3, 7, 9}
		/// becomes "3,7,9".
		/// </summary>
		public Task GiftCard(string receiver, int[] cardIds)
		{
			Func<object> configFunc = () => new UniformRequest().WithUserIdUnderscore(_gameSession.UserId)
				.WithSessionIdUnderscore(_gameSession.SessionId)
				.WithField("first_name", _socialNetworkProfileProvider.NetworkProfile.FirstName)
				.WithField("last_name", _socialNetworkProfileProvider.NetworkProfile.LastName)
				.WithField("receiver_user_sn", receiver)
				.WithField("card_ids", cardIds != null ? string.Join(",", cardIds) : null).Fields;
			// Uses the two-argument MakeRequest overload without execution params. The object
			// result is dropped, because the method returns a plain Task.
			return _requestConveyor.MakeRequest<object>(GiftCardRpc, configFunc);
		}

		/// <summary>
		/// A PATCH request with Data placement, marked WithExpectNullData so the response is
		/// expected to carry no payload.
		/// </summary>
		private static readonly RpcAddress CollectiblesTutorialShownRpc = new RpcAddress(
			ServerCommunicator.Collectibles, "collectiblesTutorialShown", RequestPlacement.Data, HttpMethod.Patch)
			.WithExpectNullData();

		/// <summary>
		/// Sends only the user id and session id from GetCommonRequestConfig.
		/// </summary>
		public Task CollectiblesTutorialShown()
		{
			return _requestConveyor.MakeRequest<object>(CollectiblesTutorialShownRpc, GetCommonRequestConfig());
		}

		public Task<AlbumRewardDto> GetAlbumRewards(int albumId)
		{
			// The route embeds the id, e.g. albumId 5 gives "album/5/benefits".
			var rpc = new RpcAddress(ServerCommunicator.Collectibles, $"album/{albumId}/benefits");
			return _requestConveyor.MakeRequest<AlbumRewardDto>(rpc, GetCommonRequestConfig());
		}

		public Task<UserAlbumInfoDto> GetUserAlbumState(int albumId)
		{
			// The route embeds the id, e.g. albumId 5 gives "album/5/state".
			var rpc = new RpcAddress(ServerCommunicator.Collectibles, $"album/{albumId}/state");
			return _requestConveyor.MakeRequest<UserAlbumInfoDto>(rpc, GetCommonRequestConfig());
		}

		/// <summary>
		/// Returns a new delegate on each call, holding only user id and session id. The tutorial
		/// and album calls share it.
		/// </summary>
		private Func<object> GetCommonRequestConfig()
		{
			return
				() => new UniformRequest().WithUserIdUnderscore(_gameSession.UserId)
						  .WithSessionIdUnderscore(_gameSession.SessionId)
						  .Fields;
		}

		private static readonly RpcAddress GetCollectiblesPackagesInfoRpc = new RpcAddress(
			ServerCommunicator.Collectibles, "masterCardPackagesInfo");

		/// <summary>
		/// String ids are joined the same way, e.g. {"a1", "b2"} becomes "a1,b2"; a null array
		/// passes null.
		/// </summary>
		public Task<AllPackagesInfoDto> GetPackagesInfo(string[] packageIds)
		{
			Func<object> configFunc = () => new UniformRequest().WithUserIdUnderscore(_gameSession.UserId)
				.WithSessionIdUnderscore(_gameSession.SessionId)
				.WithField("package_ids", packageIds != null ? string.Join(",", packageIds) : null).Fields;
			return _requestConveyor.MakeRequest<AllPackagesInfoDto>(GetCollectiblesPackagesInfoRpc, configFunc,
				new RequestExecutionParams(true), null);
		}

		/// <summary>
		/// The route contains a slash, so it names a nested path under the collectibles
		/// communicator.
		/// </summary>
		private static readonly RpcAddress GetAceCardMachinesInfoRpc = new RpcAddress(
			ServerCommunicator.Collectibles, "card-source/aceCardMachines");

		/// <summary>
		/// Sends only the user id and session id; the response is read as an array of longs.
		/// </summary>
		public Task<long[]> GetAceCardMachinesInfo()
		{
			Func<object> configFunc = () => new UniformRequest().WithUserIdUnderscore(_gameSession.UserId)
			                                                    .WithSessionIdUnderscore(_gameSession.SessionId)
			                                                    .Fields;
			return _requestConveyor.MakeRequest<long[]>(GetAceCardMachinesInfoRpc, configFunc,
				new RequestExecutionParams(true), null);
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/SlotoCards/API/CollectiblesApiStub.cs

namespace BRITEVEX.SlotoCards.API.API
{
	/// <summary>
	/// Non-functional API implementation that can be passed to Service Locator Nano in place of real one.
	/// WARNING: This version should be used for testing purposes only!
	/// </summary>
	public class CollectiblesApiStub : ICollectiblesApi
	{
		/// <summary>Returns payment banner information.</summary>
		public Task<PaymentBannerDto> GetPaymentBannersInfo(long[] ids)
		{
			// Returns a null task, not a completed one. Awaiting it throws NullReferenceException,
			// so code running against this stub must not await the result.
			return null;
		}

		/// <summary>Returns personal offer banner information.</summary>
		public Task<PersonalOfferBannerDto> GetPersonalOfferBannersInfo(long[] ids)
		{
			return null;
		}

		/// <summary>Returns personal offer banner v2 information.</summary>
		public Task<PersonalOfferBannerDto> GetPersonalOfferV2BannersInfo(long[] ids)
		{
			return null;
		}

		/// <summary>
		/// Like every method in this stub, sends nothing and ignores its arguments.
		/// </summary>
		public Task GiftCard(string receiver, int[] cardIds)
		{
			return null;
		}

		public Task CollectiblesTutorialShown()
		{
			return null;
		}

		public Task<AlbumRewardDto> GetAlbumRewards(int albumId)
		{
			return null;
		}

		public Task<UserAlbumInfoDto> GetUserAlbumState(int albumId)
		{
			return null;
		}

		public Task<AllPackagesInfoDto> GetPackagesInfo(string[] packageIds)
		{
			return null;
		}

		public Task<long[]> GetAceCardMachinesInfo()
		{
			return null;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/Events.Slot/Dispatcher/Events/SimpleEventWithId.cs

namespace BRITEVEX.SlotEventDispatcher
{
	/// <summary>
	///   <para> Basic event class, with custom id to support multiple instances of the same type.</para>
	/// </summary>
	public class SimpleEventWithId : IEvent
	{
		/// <summary>
		/// Null when the id-only constructor is used without data; readers must allow for that.
		/// </summary>
		public readonly IEventData Data;
		public readonly string Id;

		/// <summary>
		/// An empty id is rejected as well as a null one, both with ArgumentNullException. After
		/// construction, Id is always non-empty, which CheckEventMatch relies on.
		/// </summary>
		public SimpleEventWithId(string id, IEventData data = null)
		{
			if (string.IsNullOrEmpty(id))
				throw new ArgumentNullException("SimpleEventWithId - Parameter 'id' can't be null or empty");
			Id = id;
			Data = data;
		}

		/// <summary>
		/// Each typed overload wraps its value in one fixed wrapper, and readers must ask for that
		/// same type. For example, an int passed here is read back as IntEventData; asking for
		/// LongEventData or EventData&lt;int&gt; throws in TryGetSimpleEventData.
		/// </summary>
		public SimpleEventWithId(string id, bool data) : this(id, new BoolEventData(data))
		{
		}

		public SimpleEventWithId(string id, double data) : this(id, new DoubleEventData(data))
		{
		}

		public SimpleEventWithId(string id, int data) : this(id, new IntEventData(data))
		{
		}

		public SimpleEventWithId(string id, string data) : this(id, new StringEventData(data))
		{
		}

		public SimpleEventWithId(string id, AbstractIntervalAction data) : this(id, new AbstractIntervalEventData(data))
		{
		}

		/// <summary>
		/// The tuple is wrapped in TupleEventData&lt;int, double&gt;, which does not derive from
		/// BaseEventData.
		/// </summary>
		public SimpleEventWithId(string id, Tuple<int, double> data) : this(id, new TupleEventData<int, double>(data))
		{
		}

		/// <summary>
		/// Returns false for null events and for events of any other IEvent type. The id comparison
		/// is ordinal and case-sensitive.
		/// </summary>
		public static bool IsSimpleEvent(IEvent e, string eventId)
		{
			return CheckEventMatch(e as SimpleEventWithId, eventId);
		}

		/// <summary>
		/// Returns false with a default value when the event does not match. On a match it returns
		/// true even when the payload is null.
		/// </summary>
		public static bool TryGetSimpleEventData<T>(IEvent e, string eventId, out T eventData) where T : IEventData
		{
			var match = e as SimpleEventWithId;
			if (CheckEventMatch(match, eventId))
			{
				// A hard cast: a payload of another type throws InvalidCastException instead of
				// returning false.
				eventData = (T)match.Data;
				return true;
			}

			eventData = default(T);
			return false;
		}

		/// <summary>
		/// Checks no id. A non-SimpleEventWithId event throws InvalidCastException, and a null
		/// event throws NullReferenceException when Data is read.
		/// </summary>
		public static T GetData<T>(IEvent e) where T : IEventData
		{
			var simpleEvent = (SimpleEventWithId)e;
			return (T)simpleEvent.Data;
		}

		/// <summary>
		/// The null check must come first; Id itself is never null because the constructor rejects
		/// it.
		/// </summary>
		private static bool CheckEventMatch(SimpleEventWithId simpleEvent, string eventId)
		{
			return simpleEvent != null && simpleEvent.Id.Equals(eventId);
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/Events.Slot/Dispatcher/Events/Data/AbstractIntervalEventData.cs

namespace BRITEVEX.SlotEventDispatcher.EventData
{
	/// <summary>
	/// Used by the AbstractIntervalAction overload of SimpleEventWithId.
	/// </summary>
	public class AbstractIntervalEventData : BaseEventData<AbstractIntervalAction>
	{
		public AbstractIntervalEventData(AbstractIntervalAction value) : base(value)
		{
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/Events.Slot/Dispatcher/Events/Data/BaseEventData.cs

namespace BRITEVEX.SlotEventDispatcher.EventData
{
	/// <summary>
	/// Shared base for the single-value wrappers; subclasses only fix T and forward the
	/// constructor.
	/// </summary>
	public abstract class BaseEventData<T> : IEventData
	{
		public readonly T Value;

		protected BaseEventData(T value)
		{
			Value = value;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/Events.Slot/Dispatcher/Events/Data/BoolEventData.cs

namespace BRITEVEX.SlotEventDispatcher.EventData
{
	public class BoolEventData : BaseEventData<bool>
	{
		public BoolEventData(bool value) : base(value)
		{
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/Events.Slot/Dispatcher/Events/Data/DoubleEventData.cs

namespace BRITEVEX.SlotEventDispatcher.EventData
{
	public class DoubleEventData : BaseEventData<double>
	{
		public DoubleEventData(double value) : base(value)
		{
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/Events.Slot/Dispatcher/Events/Data/EventData.cs

namespace BRITEVEX.SlotEventDispatcher.EventData
{
	/// <summary>
	/// General wrapper for any T, made through EventData.Create so T is inferred from the argument.
	/// </summary>
	public sealed class EventData<T> : BaseEventData<T>
	{
		public EventData(T value) : base(value)
		{
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/Events.Slot/Dispatcher/Events/Data/EventData.cs

namespace BRITEVEX.SlotEventDispatcher.EventData
{
	/// <summary>
	/// T comes from the argument's static type. For example, Create(5L) gives
	/// EventData&lt;long&gt;, a different type from LongEventData, so readers must ask for
	/// EventData&lt;long&gt;.
	/// </summary>
	public static class EventData
	{
		public static EventData<T> Create<T>(T value)
		{
			return new EventData<T>(value);
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/Events.Slot/Dispatcher/Events/Data/IntEventData.cs

namespace BRITEVEX.SlotEventDispatcher.EventData
{
	public class IntEventData : BaseEventData<int>
	{
		public IntEventData(int value) : base(value)
		{
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/Events.Slot/Dispatcher/Events/Data/LongEventData.cs

namespace BRITEVEX.SlotEventDispatcher.EventData
{
	/// <summary>
	/// No SimpleEventWithId constructor takes a long, so this wrapper is built directly and passed
	/// as IEventData.
	/// </summary>
	public class LongEventData : BaseEventData<long>
	{
		public LongEventData(long value) : base(value)
		{
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/Events.Slot/Dispatcher/Events/Data/StringEventData.cs

namespace BRITEVEX.SlotEventDispatcher.EventData
{
	public class StringEventData : BaseEventData<string>
	{
		public StringEventData(string value) : base(value)
		{
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/Events.Slot/Dispatcher/Events/Data/TupleEventData.cs

namespace BRITEVEX.SlotEventDispatcher.EventData
{
	/// <summary>
	/// Implements IEventData directly instead of deriving from BaseEventData, so it cannot be read
	/// as BaseEventData&lt;Tuple&lt;T1, T2&gt;&gt;.
	/// </summary>
	public class TupleEventData<T1, T2> : IEventData
	{
		public readonly Tuple<T1, T2> Value;

		public TupleEventData(Tuple<T1, T2> value)
		{
			Value = value;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/Events.Slot/Dispatcher/Events/Data/WaitActionAndData.cs

namespace BRITEVEX.SlotEventDispatcher.EventData
{
	/// <summary>
	/// Pairs an untyped object with a WaitAction. Both properties are set only in the constructor.
	/// </summary>
	public class WaitActionAndData : IEventData
	{
		public WaitActionAndData(object data, WaitAction waitAction)
		{
			Data = data;
			WaitAction = waitAction;
		}

		public object Data { get; private set; }
		public WaitAction WaitAction { get; private set; }
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/SkuId.cs

namespace BRITEVEX.SkuHandler.API.Model
{
	// !!! Do not auto-format this file !!!
	public class SkuId
	{
		/// <summary>
		/// Used by SkuModel.Empty. All ids are strings and are compared with string equality, so
		/// "0" and "00" are different ids.
		/// </summary>
		public const string Unknown = "unknown";
		/// <summary>
		/// GetCoinsAmount filters on this id.
		/// </summary>
		public const string Coins = "0";

		public const string GoldenSpin = "15";

		public const string MiniGameAfterPurchase = "24";

		public const string MegaBonanza = "26";
		public const string LevelBoom = "27";
		public const string PremiumLottoBonus = "30";
		public const string SingleSlotoCard = "34";
		public const string StarDice = "35";
		public const string Gems = "37";
		public const string Piggy = "42";
		public const string SlotoCards = "43";
		public const string SlotoClubPoints = "60";
		public const string GameMania = "64";

		public const string SnakesDiceRoll = "67";
		public const string ChooseYourPromo = "69";
		public const string RestoreYourBalance = "72";
		public const string Sweepstakes = "73";
		public const string MiniGame = "74";
		public const string ExtraPicks = "76";
		public const string DashPoints = "79";
		public const string Dog = "87";
		public const string Promo = "89";
		public const string Hints = "91";
		public const string LuckySpin = "93";
		public const string ClanPoints = "101";
		public const string FreeSpins = "102";
		public const string ExtendChallenge = "105";
		public const string AdventurePowerUp = "108";
		public const string MilestoneReward = "112";
		public const string TimeMachineWin = "113";
		public const string MilestoneUpgrade = "114";
		public const string SicBo = "115";
		public const string DogOnProgress = "116";
		public const string MfeBonusGame = "117";
		public const string PiggyPinata = "118";
		public const string TimeMachineBattery = "124";
		public const string Pachinko = "146";
		public const string AddCalendarEvent = "150";
		public const string FunPoints = "157";
		public const string ExternalGamesInGame = "163";
		public const string StorePageAction = "164";
		public const string OpenMachine = "165";
		public const string Leprechaun = "167";
		public const string SnakeShield = "171";
		public const string BoardGameMultiplier = "191";
		public const string SnakeAndLaddersBoardFinished = "193";
		public const string DoorsExtraTickets = "195";
		public const string Roulette = "190";
		public const string Respin = "198";
		public const string UpdateCollections = "200";
		public const string PointsBarPlus = "202";
		public const string AdditionalGiftCards = "206";
		public const string CreateLootbox = "211";
		public const string UpdateLootbox = "212";
		public const string TastyWild = "219";
		public const string StarterKit = "223";
		public const string HiddenObjectExtraTime = "240";
		public const string BaccaratQueen = "242";
		
		public const string TrsPoints = "10001";
		public const string TwoHrPower = "10002";
		public const string CocktailBonus = "10003";
		public const string LuckySpinLegacy = "10004";
		public const string CollectAll = "10005";
		public const string GiftCard = "10006";
		public const string StampIt = "10008";

		public const string HiddenObjectTimeBooster = "200001";
		public const string SilverLionMiniGame = "200002";
		public const string SlotMissionsPowerUp = "200003";
		public const string ProgressiveJackpot = "200004";
		public const string PachinkoJackpotBalls = "200005";
		public const string MfeSlot = "200007";
		public const string MedalSpins = "200013";
		public const string AuctionsTraderStatus = "200015";
		public const string CommunalJackpotMiniGame = "200017";
		public const string AuctionsItemBoost = "200024";
		public const string GreatChoice = "200026";
		/* The same as GreatChoice, do not apply SkuInfo for it. */
		public const string SlotoStoriesChoice = "200027";
		public const string OpenMachines = "200028";
		public const string DashBank = "200030";
		public const string SlotoBucks = "200031";
		public const string RoarToScoreTapGame = "200032";
		public const string SilverLionV2TapGame = "200033";
		public const string XHuntCompensation = "200034";
		public const string XHuntPass = "200036";
		public const string WhammyMinigame = "200041";

		/// <summary>
		/// Id of Journey. It is for donut progress indication
		/// </summary>
		public const string Journey = "200044";

		public const string JackpotDashBar = "200046";
		public const string SagaProgressionBooster = "200047";
		public const string SagaExtraSpinsBooster = "200048";
		public const string CasinoGuardFastHoney = "200050";
		public const string CasinoGuardJar = "200054";
		public const string ElevatorMiniGameCreator = "200055";
		public const string ShinyWand = "200057";
		public const string SagaJackpotMiniGame = "200060";

		//
		// These skus are reelsengine card sources mostly
		//
		public const string RegularFreeSpin = "200062";
		public const string RegularFreeSpinWithBet = "200063";

		public const string MultiplyingWilds_x2x3x4 = "200064";
		public const string MultiplyingWilds_x2x4x6 = "200065";
		public const string MultiplyingWilds_x4x6x8 = "200066";
		public const string MultiplyingWilds_WithBet_x2x3x4 = "200067";
		public const string MultiplyingWilds_WithBet_x2x4x6 = "200068";
		public const string MultiplyingWilds_WithBet_x4x6x8 = "200069";

		public const string HighSymbols = "200070";
		public const string HighSymbols_WithBet = "200071";
		public const string TransformingWilds = "200072";
		public const string StickyWilds = "200077";
		public const string StickyWilds_WithBet = "200078";
		public const string RandomWilds = "200079";
		public const string RandomWilds_WithBet = "200080";
		public const string WanderingWilds = "200081";
		public const string WanderingWilds_WithBet = "200082";

		public const string StickyMultiplyingWilds_x2x3x4 = "200083";
		public const string StickyMultiplyingWilds_x2x4x6 = "200084";
		public const string StickyMultiplyingWilds_x4x6x8 = "200085";
		public const string StickyMultiplyingWilds_WithBet_x2x3x4 = "200086";
		public const string StickyMultiplyingWilds_WithBet_x2x4x6 = "200087";
		public const string StickyMultiplyingWilds_WithBet_x4x6x8 = "200088";

		public const string WanderingHighSymbols = "200089";
		public const string WanderingHighSymbols_WithBet = "200090";

		public const string RandomMultiplyingWilds_x2x3x4 = "200091";
		public const string RandomMultiplyingWilds_x2x4x6 = "200092";
		public const string RandomMultiplyingWilds_x4x6x8 = "200093";
		public const string RandomMultiplyingWilds_WithBet_x2x3x4 = "200094";
		public const string RandomMultiplyingWilds_WithBet_x2x4x6 = "200095";
		public const string RandomMultiplyingWilds_WithBet_x4x6x8 = "200096";

		public const string MultiplyingHighSymbols_x2x3x4 = "200097";
		public const string MultiplyingHighSymbols_x2x4x6 = "200098";
		public const string MultiplyingHighSymbols_x4x6x8 = "200099";
		public const string MultiplyingHighSymbols_WithBet_x2x3x4 = "200100";
		public const string MultiplyingHighSymbols_WithBet_x2x4x6 = "200101";
		public const string MultiplyingHighSymbols_WithBet_x4x6x8 = "200102";
		public const string TransformingWilds_WithBet = "200103";
		public const string ShinyCard = "200110";
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/SkuModel.cs

namespace BRITEVEX.SkuHandler.API.Model
{
	/// <summary>
	/// The id and data references are readonly. The data's AdditionalData can still change through
	/// SetAdditionalData.
	/// </summary>
	public class SkuModel
	{
		public readonly SkuDataModelBase Data;
		public readonly string SkuId;

		public SkuModel(string skuId, SkuDataModelBase data)
		{
			SkuId = skuId;
			Data = data;
		}

		/// <summary>
		/// One shared instance with an empty SubSkuId, so its UniqueId is "unknown". Setting
		/// additional data on it changes the value seen by every holder of Empty.
		/// </summary>
		public static readonly SkuModel Empty = new SkuModel(Model.SkuId.Unknown, new SkuDataModelBase(string.Empty));
			// No sku id is passed, just need a class instance

		/// <summary>
		/// SubSkuId as is. Use "UniqueId" for some complex usages.
		/// </summary>
		public string SubSkuId => Data.SubSkuId;

		/// <summary>
		/// This id is SubSkuId from SkuId if available or SkuId itself.
		/// </summary>
		public string UniqueId
		{
			// Prefers the sub-sku id when it is non-empty. For example, SkuId "43" with SubSkuId
			// "pkg7" returns "pkg7", and with a null or empty SubSkuId returns "43". A model built
			// with null data throws NullReferenceException here.
			get
			{
				if (!string.IsNullOrEmpty(SubSkuId))
					return SubSkuId;
				return SkuId;
			}
		}

		/// <summary>
		/// Returns null without logging when the data is not TData.
		/// </summary>
		public TData GetData<TData>() where TData : SkuDataModelBase
		{
			return Data.As<TData>();
		}

		/// <summary>
		/// Logs an error and returns false with null data when the types do not match.
		/// </summary>
		public bool TryGetData<TData>(out TData data) where TData : SkuDataModelBase
		{
			return Data.TryAs(out data);
		}

		/// <summary>
		/// Returns null quietly when nothing was set. It logs an error when the stored value is of
		/// another type.
		/// </summary>
		public TData GetAdditionalData<TData>() where TData : class
		{
			return Data.GetAdditionalData<TData>();
		}

		/// <summary>
		/// Replaces any earlier value of any type; the TData constraint only requires a class.
		/// </summary>
		public void SetAdditionalData<TData>(TData data) where TData : class
		{
			Data.AdditionalData = data;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataAmountModel.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	/// <summary>
	/// Amount is a double. Integer-based callers such as SkuDataMedalSpinsModel widen their int
	/// into it.
	/// </summary>
	public class SkuDataAmountModel : SkuDataModelBase
	{
		public readonly double Amount;

		public SkuDataAmountModel(double amount, string subSkuId) : base(subSkuId)
		{
			Amount = amount;
		}

		/// <summary>
		/// Truncates toward zero, e.g. 2.9 gives 2 and -2.9 gives -2. Values beyond the int range
		/// do not convert reliably.
		/// </summary>
		public int IntAmount => (int) Amount;
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataCardTypeModel.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	/// <summary>
	/// Not a SkuDataModelBase subtype; it appears only as an element of
	/// SkuDataSlotoCardsInfoModel.CardTypes.
	/// </summary>
	public class SkuDataCardTypeModel
	{
		public readonly int Rareness;
		public readonly string Type;

		public SkuDataCardTypeModel(string type, int rareness)
		{
			Type = type;
			Rareness = rareness;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataChooseYourPromoModel.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	public class SkuDataChooseYourPromoModel : SkuDataModelBase
	{
		public readonly string PollId;

		public SkuDataChooseYourPromoModel(string pollId, string subSkuId) : base(subSkuId)
		{
			PollId = pollId;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataDurationModel.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	public class SkuDataDurationModel : SkuDataModelBase
	{
		public readonly double DurationSec;

		public SkuDataDurationModel(double durationSec, string subSkuId) : base(subSkuId)
		{
			DurationSec = durationSec;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataGameManiaModel.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	/// <summary>
	/// Derives from the duration model, so As&lt;SkuDataDurationModel&gt; also succeeds for
	/// instances of this type.
	/// </summary>
	public class SkuDataGameManiaModel : SkuDataDurationModel
	{
		public readonly int MachineId;

		public SkuDataGameManiaModel(int machineId, double durationSec, string subSkuId) : base(durationSec, subSkuId)
		{
			MachineId = machineId;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataHeroMiniGameModel.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	/// <summary>
	/// Data model for Hero mini-game Sku (i.e. Lion or Wolf).
	/// </summary>
	public class SkuDataHeroMiniGameModel : SkuDataModelBase
	{
		/// <summary>
		/// Valid values for HeroId; the constructor does not check them.
		/// </summary>
		public const int LionMiniGameId = 1;
		public const int WolfMiniGameId = 2;

		public readonly int HeroId;

		/// <param name="heroId">Hero ID, see above constants.</param>
		/// <param name="subSkuId">The sub-sku Id.</param>
		public SkuDataHeroMiniGameModel(int heroId, string subSkuId) : base(subSkuId)
		{
			HeroId = heroId;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataMedalSpinsModel.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	/// <summary>
	/// Data-Model for Sku MedalSpin.
	/// </summary>
	public class SkuDataMedalSpinsModel : SkuDataAmountModel
	{
		/// <summary>
		/// A string here, whereas SkuDataGameManiaModel stores its MachineId as an int.
		/// </summary>
		public readonly string MachineId;

		/// <param name="amount">Amount of reward.</param>
		/// <param name="machineId">Medal machine Id.</param>
		/// <param name="subSkuId">The sub asset Id.</param>
		public SkuDataMedalSpinsModel(int amount, string machineId, string subSkuId) : base(amount, subSkuId)
		{
			MachineId = machineId;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataMfeBonusGameModel.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	public class SkuDataMfeBonusGameModel : SkuDataModelBase
	{
		public readonly string GameType;
		public readonly string GameUid;

		public SkuDataMfeBonusGameModel(string gameType, string gameUid, string subSkuId) : base(subSkuId)
		{
			GameType = gameType;
			GameUid = gameUid;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataMiniGameModel.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	public class SkuDataMiniGameModel : SkuDataModelBase
	{
		public readonly string TemplateId;
		public readonly MiniGameType Type;

		public SkuDataMiniGameModel(string templateId, MiniGameType type, string subSkuId) : base(subSkuId)
		{
			TemplateId = templateId;
			Type = type;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataModelBase.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	/// <summary>
	/// Base for per-sku data. It holds the sub-sku id, cast helpers and an untyped AdditionalData
	/// slot that any caller can replace.
	/// </summary>
	public class SkuDataModelBase
	{
		/// <summary>
		/// One static logger shared by all instances; cast failures are reported through it.
		/// </summary>
		private static readonly Logger Log = LogManager.Default.GetLogger("SkuDataModelBase");
		public readonly string SubSkuId;
		public object AdditionalData;

		public SkuDataModelBase(string subSkuId)
		{
			SubSkuId = subSkuId;
		}

		/// <summary>
		/// A plain as-cast, so subclasses match their bases. For example, a SkuDataMedalSpinsModel
		/// returns itself for As&lt;SkuDataAmountModel&gt;().
		/// </summary>
		public TData As<TData>() where TData : SkuDataModelBase
		{
			return this as TData;
		}

		/// <summary>
		/// Same cast as As, but a mismatch is logged before returning false.
		/// </summary>
		public bool TryAs<TData>(out TData data) where TData : SkuDataModelBase
		{
			data = As<TData>();
			if (data == null)
			{
				Log.Error("Type " + GetType().Name + " can't be casted to type " + typeof(TData).Name);
			}

			return data != null;
		}

		/// <summary>
		/// A null AdditionalData returns null early, so an unset value is never logged as a cast
		/// failure.
		/// </summary>
		public TData GetAdditionalData<TData>() where TData : class
		{
			if (AdditionalData == null)
			{
				return null;
			}

			// A set value of the wrong type yields null, and the error log names the data model
			// type, not the stored value's type.
			var res = AdditionalData as TData;
			if (res == null)
			{
				Log.Error("Type " + GetType().Name + " can't be casted to type " + typeof(TData).Name);
			}

			return res;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataPachinkoModel.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	public class SkuDataPachinkoModel : SkuDataModelBase
	{
		public readonly string BoardId;

		public SkuDataPachinkoModel(string boardId, string subSkuId) : base(subSkuId)
		{
			BoardId = boardId;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataProgressiveJackpotModel.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	public class SkuDataProgressiveJackpotModel : SkuDataModelBase
	{
		public readonly string JackpotId;

		public SkuDataProgressiveJackpotModel(string jackpotId, string subSkuId) : base(subSkuId)
		{
			JackpotId = jackpotId;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataSlotoCardModel.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	public class SkuDataSlotoCardModel : SkuDataModelBase
	{
		public readonly string PackageId;

		public SkuDataSlotoCardModel(string packageId, string subSkuId) : base(subSkuId)
		{
			PackageId = packageId;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataSlotoCardsInfoModel.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	/// <summary>
	/// Not a SkuDataModelBase subtype, so it cannot serve as a SkuModel's Data.
	/// </summary>
	public class SkuDataSlotoCardsInfoModel
	{
		public readonly SkuDataCardTypeModel[] CardTypes;
		public readonly int Count;
		public readonly string PackageId;
		public readonly int Rareness;

		public SkuDataSlotoCardsInfoModel(int count, int rareness, string packageId,
			SkuDataCardTypeModel[] cardTypes)
		{
			Count = count;
			Rareness = rareness;
			PackageId = packageId;
			CardTypes = cardTypes;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Model/Data/SkuDataTastyWildModel.cs

namespace BRITEVEX.SkuHandler.API.Model.Data
{
	public class SkuDataTastyWildModel : SkuDataModelBase
	{
		public readonly int Stars;

		public SkuDataTastyWildModel(int stars, string subSkuId) : base(subSkuId)
		{
			Stars = stars;
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Extension/SkuModelExtensions.cs

namespace BRITEVEX.SkuHandler.API.Extension
{
	public static class SkuModelExtensions
	{
		/// <summary>
		/// Sums the amounts of Coins entries, e.g. entries of 100 and 250 give 350. A Coins entry
		/// whose data is not SkuDataAmountModel throws NullReferenceException, and a null array
		/// throws in Where.
		/// </summary>
		public static double GetCoinsAmount(this SkuModel[] models)
		{
			return models.Where(r => r.SkuId == SkuId.Coins)
				.Sum(r => r.GetData<SkuDataAmountModel>().Amount);
		}

		/// <summary>
		/// A null or empty array gives 0. Matching entries without amount data count as 0, e.g. two
		/// entries for skuId "15" with amounts 1 and 2 plus one non-amount entry give 3.
		/// </summary>
		public static double GetSkuAmount<TSkuModel>(TSkuModel[] skuUnits, string skuId) where TSkuModel : SkuModel
		{
			if (skuUnits == null)
				return 0;
			return skuUnits.Where(x => x.SkuId == skuId).Select(x => x.GetData<SkuDataAmountModel>())
				.Sum(x => x != null ? x.Amount : 0);
		}
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Dto/SkuDataDto.cs

namespace BRITEVEX.SkuHandler.API.Dto
{
	/// <summary>
	///   <para>Data transfer object to be directly submitted to/from server.</para>
	/// </summary>
	public class SkuDataDto : IDto
	{
		/// <summary>
		/// Public fields, all filled as-is. Numeric fields are doubles, including machine and
		/// heroId, while the model classes store some of these as int or string.
		/// </summary>
		public double amount;
		public double coinsAmount;
		/// <summary>
		/// Nested mini-game descriptor; it may be null when the server omits it.
		/// </summary>
		public SkuDataGameDto game;
		public double duration;
		public double machine;
		public double heroId;
		public string machineId;
		public string boardId;
		public double pickAmount;

		#region orange event data

		public double stars;

		#endregion

		public string jackpotId;

		public string packageId;
		public string pollId;
		public string gameType;
		public string gameUid;

		public string subSkuId;
	}
}
#endregion


#region Assets/Scripts/Client/Features/BaseDomain/API/Dto/SkuDataGameDto.cs

namespace BRITEVEX.SkuHandler.API.Dto
{
	/// <summary>
	/// Holds the template id and game type nested under SkuDataDto.game.
	/// </summary>
	public class SkuDataGameDto
	{
		public string templateId;
		public string gameType;
	}
}
#endregion
