/*
 * Web view popup contract with open and close calls, plus a Closed event and a PageLoaded event
 * that carries a string.
 */
using System;

namespace BRITEVEX.Shared
{
    public interface IWebViewPopup
    {
        void OpenUrl(string url);

        event Action Closed;

        event Action<string> PageLoaded;

        void ClosePopup();
    }
}
