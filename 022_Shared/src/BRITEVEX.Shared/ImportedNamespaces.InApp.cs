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

namespace BRITEVEX.UserBonuses.API.Service
{
}

namespace BRITEVEX.XHunt.API.Communication.Events
{
}
