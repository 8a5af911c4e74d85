// Part of the XLog stand-in (XLog logging library): namespaces of other XLog versions that some files import
// although everything they use lives in XLog. A namespace exists for a referencing assembly only through a
// type in it, so each holds one empty marker.
namespace XLog.Interface { internal static class NamespaceMarker { } }
namespace XLog.Formatting.Xml { internal static class NamespaceMarker { } }
namespace XLog.Extensions.Evtero { internal static class NamespaceMarker { } }
namespace XLog.Sinks.Extensions { internal static class NamespaceMarker { } }
namespace XLog.Targets { internal static class NamespaceMarker { } }
