// Evtero.GamePlugin: FriendsContent imports it but takes no type from it. Declared so the import resolves.
namespace Evtero.GamePlugin { }
