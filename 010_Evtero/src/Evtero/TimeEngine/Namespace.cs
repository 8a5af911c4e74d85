// Imported (with `using`) by BRITEVEX.Machines' StickyIconsAnimator, which takes no type from it:
// declared so the import resolves.
namespace Evtero.TimeEngine { }
