using Autofac;
using BRITEVEX.Arena.Arena.UserActions;
using BRITEVEX.Arena.Arena.UserActions.Actions;
using BRITEVEX.Arena.Arena.UserActions.Actions.AceMachine;
using BRITEVEX.Arena.Arena.UserActions.Actions.Auctions;
using BRITEVEX.Arena.Arena.UserActions.Actions.ClansTournaments;
using BRITEVEX.Arena.Arena.UserActions.Actions.Dashes;
using BRITEVEX.Arena.Arena.UserActions.Actions.Gifts;
using BRITEVEX.Arena.Arena.UserActions.Actions.Trs;
using BRITEVEX.Arena.Arena.UserActions.Actions.Clans;
using BRITEVEX.Arena.Arena.UserActions.Actions.Saga;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.UserMessages;

namespace BRITEVEX.Arena.CompositionModules
{
	/// <summary>
	/// Аннотация класса модуля
	/// </summary>
	public class UserActionsModule : IModuleBootstrapper
	{
		/// <summary>
		/// Регистрация зависимостей модуля
		/// </summary>
		/// <param name="builder">везде это ContainerBuilder</param>
		public void Register(ContainerBuilder builder)
		{
			// открыть экран покупки коинов
			builder.RegisterType<OpenBuyCoinsUserAction>()
				.As<IUserAction>();

			// открыть экран покупки коинов для эвента с щедрыми предложениями
			builder.RegisterType<StoreBonusOpenBuyCoinsUserAction>()
				.As<IUserAction>();
			
			// Открыть страницу с подарками для отправки
			builder.RegisterType<OpenSendGiftsUserAction>()
				.As<IUserAction>();
			
			// Открыть страницу с подарками для сбора
			builder.RegisterType<OpenCollectGiftsUserAction>()
				.As<IUserAction>();

			// открыть ссылку 
			builder.RegisterType<OpenLinkUserAction>()
				.As<IUserAction>();

			// пригласить друга
			builder.RegisterType<InviteFriendsUserAction>()
				.As<IUserAction>();

			// перейти в игру
			builder.RegisterType<OpenGameUserAction>()
				.As<IUserAction>();

			// открыть страницу с турнирами
			builder.RegisterType<OpenTournamentsUserAction>()
				.As<IUserAction>();

			// получитьmk код с купона удачи
			builder.RegisterType<CollectCouponUserAction>()
				.As<IUserAction>();

			// открыть магазин бустеров
			builder.RegisterType<OpenBoostersUserAction>()
				.As<IUserAction>();

			// открыть копилку
			builder.RegisterType<OpenPiggyBankUserAction>()
				.As<IUserAction>();

			// открыть контейнер трофеев
			builder.RegisterType<OpenTrophiesPlayerProfileUserAction>()
				.As<IUserAction>();
			
			builder.RegisterType<OpenTrsWidgetUserAction>()
				.As<IUserAction>();
			
			builder.RegisterType<OpenTrsBenefitTableUserAction>()
				.As<IUserAction>();
			
			builder.RegisterType<UpdateRenvatraVersionUserAction>()
				.As<IUserAction>();
			
			builder.RegisterType<OpenClassicRoomUserAction>()
				.As<IUserAction>();

			// открыть фотоальбом пользователя
			builder.RegisterType<OpenAlbumAction>()
				.As<IUserAction>();

			// Аккаунт подключен с помощью FB
			builder.RegisterType<FacebookConnectUserAction>()
				// Добавляем действие в пулл действий
				.As<IUserAction>();

			// открыть экран Adventure Arena
			builder.RegisterType<OpenAdventureArenaUserAction>()
				.As<IUserAction>();

			// открыть экран благодарности
			builder.RegisterType<ShowThankYouPopupAction>()
				.As<IUserAction>();

			// открыть экран ввода промокода
			builder.RegisterType<RedeemPromoCodeUserAction>()
				.As<IUserAction>();
			
			// открыть страницу приложения
			builder.RegisterType<OpenInAppUserAction>()
				.As<IUserAction>();
			
			// открыть арену для казино
			builder.RegisterType<OpenSlotoArenaUserAction>()
				.As<IUserAction>();

			// открыть фаворитов
			builder.RegisterType<OpenFavoritesAreaUserAction>()
				.As<IUserAction>();

			// открыть закрытый ВИП бокс
			builder.RegisterType<OpenVipBoxUserAction>()
				.As<IUserAction>();

			// открыть негативный арена попап
			builder.RegisterType<OpenDashesArenaUserAction>()
				.As<IUserAction>();

			// открыть негативный инфо попап
			builder.RegisterType<OpenDashesInfoUserAction>()
				.As<IUserAction>();

			// открыть блиц предложение
			builder.RegisterType<OpenBlastOfferUserAction>()
				.As<IUserAction>();
			
			// открыть настройки
			builder.RegisterType<OpenSettingsUserAction>()
				.As<IUserAction>();
		
			// открыть предложение подсказок HO
			builder.RegisterType<OpenHoHintsOfferUserAction>()
				.As<IUserAction>();
			
			// открыть индивидуальное предложение
			builder.RegisterType<OpenPersonalOfferUserAction>()
				.As<IUserAction>();

			// купить индивидуальное предложение
			builder.RegisterType<PurchasePersonalOfferUserAction>()
				.As<IUserAction>();
			
			// показать попап выбора группы
			builder.RegisterType<ShowChoosePromoUserAction>()
				.As<IUserAction>();

			// открыть катящееся цветное предложение
			builder.RegisterType<OpenRollingOfferUserAction>()
				.As<IUserAction>();
			
			// Открыть арену второй валюты
			builder.RegisterType<OpenSecondCurrencyUserAction>()
				.As<IUserAction>();
			
			// Открыть покупку дополнительной валюты
			builder.RegisterType<OpenBuyGemsUserAction>()
				.As<IUserAction>();

			// открыть экран Слотокарт бинго
			builder.RegisterType<OpenSlotoCardsBingoUserAction>()
				.As<IUserAction>();

			// открыть экран Клан Арены (Клановый баттл)
			builder.RegisterType<OpenClanArenaAction>()
				.As<IUserAction>();
			
			// открыть экран Клан Арены (Клановый баттл) на виджет клановых челленджей
			builder.RegisterType<OpenClanChallengesArenaAction>()
				.As<IUserAction>();
			
			// перейти на стену клана
			builder.RegisterType<OpenClanWallAction>()
				.As<IUserAction>();

			// быстрое вступление в клан
			builder.RegisterType<QuickJoinToClanAction>()
				.As<IUserAction>();
			
			builder.RegisterType<OpenAlbumRecompletionUserAction>()
				.As<IUserAction>();
			
			// открыть профиль игрока
			builder.RegisterType<OpenPlayerProfileUserAction>()
				.As<IUserAction>();
			
			// Открыть раздел Сейфа
			builder.RegisterType<OpenStashUserAction>()
				.As<IUserAction>();

			// Открыть страницу покупки билетов двери
			builder.RegisterType<OpenDoorsTicketsOfferUserAction>()
				.As<IUserAction>();
			
			// Открыть страницу игры Go4it 
			builder.RegisterType<OpenGo4ItUserAction>()
				.As<IUserAction>();
			
			// Открыть страницу индивидуального предложения Raven
			builder.RegisterType<OpenDecoyOfferUserAction>()
				.As<IUserAction>();
			
			// Открыть страницу игры Ace of Machines
			builder.RegisterType<OpenAceMachineUserAction>()
				.As<IUserAction>();
			 
			// Открыть страницу Duble offer
			builder.RegisterType<OpenDoubleOfferUserAction>()
				.As<IUserAction>();

			builder.RegisterType<OpenAuctionsInventoryAction>()
				.As<IUserAction>();
			builder.RegisterType<OpenAuctionsInfoScreenAction>()
				.As<IUserAction>();
			
			// Открыть WOS
			builder.RegisterType<OpenWOSUserAction>()
				.As<IUserAction>();


			builder.RegisterType<ShareReferralInvitationLinkAction>()
				.As<IUserAction>();

			builder.RegisterType<OpenClansTournamentsArenaAction>()
				.As<IUserAction>();
			
			// открыть экран X-Hunt
			builder.RegisterType<OpenXHuntAction>()
				.As<IUserAction>();
			
			builder.RegisterType<OpenInnerCircleBenefitsAction>()
				.As<IUserAction>();
			
			builder.RegisterType<OpenSagaMapUserAction>()
				.As<IUserAction>();
			
			builder.RegisterType<OpenLanguageSelectorAction>()
				.As<IUserAction>();

			builder.RegisterType<RefreshSegmentsUserAction>()
				.As<IUserAction>();

			builder.RegisterType<OpenPersonalOfferByTemplateIdUserAction>()
				.As<IUserAction>();
		}
	}
}
