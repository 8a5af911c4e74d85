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
