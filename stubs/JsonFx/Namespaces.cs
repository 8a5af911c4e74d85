// Part of the JsonFx stand-in (JsonFx JSON library, not served by NuGet): the sources
// import JsonFx.Serialization and JsonFx.Serialization.Resolvers but use none of their types (they read
// their JSON with Evtero.JSON). A namespace exists for a referencing assembly only through a type in it,
// so each holds one empty marker.
namespace JsonFx.Serialization { internal static class NamespaceMarker { } }
namespace JsonFx.Serialization.Resolvers { internal static class NamespaceMarker { } }
