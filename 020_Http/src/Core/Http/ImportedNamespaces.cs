// Namespaces that ExtendedRemoteAssetsProvider imports and takes no type from.
namespace Core.Http.HttpRequestUtilities { }

namespace Core.Http.HttpResponseUtilities { }
