namespace BRITEVEX.Shared.AnalitiScreens { }
namespace BRITEVEX.Shared.Notifications.FanPage { }
namespace BRITEVEX.Shared.LuckyBow { }
namespace BRITEVEX.Shared.Analytics.EventStreaming.ModelStates { }
namespace BRITEVEX.Shared.PersonalOffers.ModelView { }
namespace BRITEVEX.Shared.Analytics.RegistrationUI.Controllers { }
namespace BRITEVEX.Shared.Analytics.RegistrationUI.Info { }
namespace BRITEVEX.Shared.Analytics.Ext { }
