// Namespaces of other versions that FaceliftArenaController imports although no file of the first commit declares
// them (the adventures' events, the GDPR controller's older home, the tournamania view, the sloto cards' choose
// package and wild card commands): declared so those imports stay valid.
namespace BRITEVEX.Adventures.Events
{
}

namespace BRITEVEX.Shared.GeneralDataProtectionRegulation.Controller
{
}

namespace BRITEVEX.Tournamania.View
{
}

namespace BRITEVEX.SlotoCards.ChoosePackage.Command
{
}

namespace BRITEVEX.SlotoCards.WildCard.Command
{
}
