// Namespaces that first-commit Arena panel and lotto files import from other versions although nothing they use comes
// from them: declared so those imports stay valid.

// LottoBonusFreeController imports this from another version; nothing it uses comes from it.
namespace BRITEVEX.Arena.Model
{
}

// TopPanelMenuController imports these from another version (a UI toolkit and a top panel namespace); nothing it uses
// comes from them.
namespace UILibrary
{
}

namespace BRITEVEX.Arena.Panels.Top
{
}
