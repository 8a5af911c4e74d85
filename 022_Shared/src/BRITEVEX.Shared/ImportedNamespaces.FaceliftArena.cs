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
