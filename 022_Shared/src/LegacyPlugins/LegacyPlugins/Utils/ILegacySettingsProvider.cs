/*
 * Disposable settings source offering its key set, a key check and typed int, string and bool
 * reads, each with a def argument and an optional userId that defaults to null.
 */
using System;
using SYDENOR.Common.Settings;

namespace BRITEVEX.Shared.Utils
{
    public interface ILegacySettingsProvider : IDisposable
    {
        System.Collections.Generic.ICollection<string> Keys { get; }
        bool Contains(string key);
        Int32 GetInt32(string key, int def = 0, string userId = null);
        String GetString(string key, string def = null, string userId = null);
        Boolean GetBoolean(string key, bool def = false, string userId = null);
    }
}
