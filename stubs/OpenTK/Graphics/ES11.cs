// Stand-in for OpenTK's GL ES 1.1 bindings (OpenTK-1.0): SpriteFramesBinaryProvider (010) imports the namespace and
// calls nothing from it. A namespace exists for a referencing assembly only through a type in it, so it holds one
// empty marker (as stubs/JsonFx does).
namespace OpenTK.Graphics.ES11 { internal static class NamespaceMarker { } }
