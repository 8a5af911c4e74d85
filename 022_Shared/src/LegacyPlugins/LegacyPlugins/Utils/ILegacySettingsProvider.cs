using System;
using SYDENOR.Common.Settings;

namespace BRITEVEX.Shared.Utils
{
    public interface ILegacySettingsProvider : IDisposable
    {
        System.Collections.Generic.ICollection<string> Keys { get; }
        bool Contains(string key);
        Int32 GetInt32(string key, int def, string userId = null);
        String GetString(string key, string def, string userId = null);
        Boolean GetBoolean(string key, bool def, string userId = null);
    }
}
