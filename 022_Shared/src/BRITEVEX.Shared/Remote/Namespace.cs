// Imported by GameLaunchController (022_Shared/src/Client/SM-Shared/Navigation/Controller), which takes no type
// from it: its CreateRemote is BRITEVEX.Shared.Assets' RemoteAssetsExtensions. Declared for the using directive.
namespace BRITEVEX.Shared.Remote
{
}
