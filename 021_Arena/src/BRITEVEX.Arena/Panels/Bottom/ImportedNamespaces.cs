namespace BRITEVEX.Arena.Panels.Bottom.Factories
{
}

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Controllers
{
}

namespace BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Controllers
{
}

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views.Saga
{
}

namespace BRITEVEX.Arena.Arena.V3.Controllers.Common.Card
{
}
