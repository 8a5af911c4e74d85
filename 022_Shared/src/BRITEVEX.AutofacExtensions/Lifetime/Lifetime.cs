// Three bottom-icon controllers of the Unity port (021 Arena/Panels/Bottom/Icons: HiddenObject, Inbox, LevelMap)
// import this namespace and use no type of it; no source holds a type of it.
namespace BRITEVEX.AutofacExtensions.Lifetime
{
}
