namespace Core.Http.HttpRequestUtilities { }

namespace Core.Http.HttpResponseUtilities { }
