// Namespaces the bottom panel's files import although no file of the first commit declares them and nothing they
// use comes from them (BottomSideController and BottomPanelIconsController: Bottom.Factories; the icon controllers'
// factory interface: Icons.Controllers and DynamicIcon.SlotoCards.Controllers): declared so those imports stay valid.
namespace BRITEVEX.Arena.Panels.Bottom.Factories
{
}

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Controllers
{
}

namespace BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Controllers
{
}

// SagaIconController imports the Saga views' own namespace of another version (its SagaIconView stands in Icons.Views)
namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views.Saga
{
}

// SlotoTalesIconController imports the V3 arena's card controllers' namespace, which it uses no type of
namespace BRITEVEX.Arena.Arena.V3.Controllers.Common.Card
{
}
