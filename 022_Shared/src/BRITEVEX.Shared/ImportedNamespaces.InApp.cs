// The in-app message files (InAppApiService, ImageInAppController, ImageInAppWithBundleController,
// ChooseYourPromoInAppController) import these from other versions; nothing they name comes from them.
namespace BRITEVEX.InApp.Services
{
}

namespace BRITEVEX.InApp.API.Services
{
}

namespace BRITEVEX.SkuHandler.API.Model.Api
{
}

namespace BRITEVEX.SkuHandler.API.Model.EventBus
{
}

namespace BRITEVEX.Shared.Services.GameDataProvider
{
}

// The journey bonus controller (JourneyController) imports this from another version; its IUserBonusService is
// BRITEVEX.UserBonuses.API's.
namespace BRITEVEX.UserBonuses.API.Service
{
}

// The XHunt user action (OpenXHuntAction) imports this from another version; nothing it names comes from it.
namespace BRITEVEX.XHunt.API.Communication.Events
{
}
