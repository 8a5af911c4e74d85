/*
 * Declares building a URL from a base URL plus optional extra query parameters.
 */
using System.Collections.Generic;

namespace BRITEVEX.Arena.Arena.About.Provider
{
    public interface IUrlParametersProvider
    {
        string ProvideUrl(string baseUrl, Dictionary<string, string> additionalParameters = null);
    }
}
