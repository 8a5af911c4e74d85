namespace BRITEVEX.Arena.Model
{
}

namespace UILibrary
{
}

namespace BRITEVEX.Arena.Panels.Top
{
}
