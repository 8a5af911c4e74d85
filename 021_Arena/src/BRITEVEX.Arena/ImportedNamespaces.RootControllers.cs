// Namespaces of other versions that the root controllers import although nothing they use comes from them (no source
// of the first commit declares them): declared so those imports stay valid. StandRootController imports
// Login.Anonymous and Login.IOS (not Login.Facebook: declared, it would hide the Facebook namespace from `Facebook.*`
// names in BRITEVEX.Arena.Login code, so that using is commented in the file); SlotCompositeRootController imports
// the others (not BRITEVEX.Arena.Machines.*: declared, they would hide BRITEVEX.Machines from `Machines.*` names in
// BRITEVEX.Arena code; those usings are commented in the file).
namespace BRITEVEX.Arena.Login.Anonymous
{
}

namespace BRITEVEX.Arena.Login.IOS
{
}

namespace BRITEVEX.Arena.Arena.Arena.JackPot
{
}

namespace BRITEVEX.Arena.PhoneScreenIgnore
{
}

namespace BRITEVEX.Arena.Tutorial.Core.Extensions
{
}

namespace BRITEVEX.Arena.Tutorial.UI
{
}
