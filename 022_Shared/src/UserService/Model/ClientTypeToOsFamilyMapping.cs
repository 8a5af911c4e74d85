/*
 * A fixed table that maps each listed client type to its operating system family. Callers see it
 * read-only through Map.
 */
using SYDENOR.Common.Model;
using System.Collections.Generic;

namespace BRITEVEX.Shared.UserService.Model
{
    public static class ClientTypeToOsFamilyMapping
    {
        /// <summary>
        /// Map hands out the same dictionary typed as read-only, so callers cannot add entries
        /// through it. A client type missing from the table has no entry, and looking it up with
        /// the indexer throws KeyNotFoundException.
        /// </summary>
        public static IReadOnlyDictionary<ClientType, OsFamily> Map => _map;

        private static Dictionary<ClientType, OsFamily> _map = new Dictionary<ClientType, OsFamily>()
        {
            { ClientType.AndroidAmazon, OsFamily.Android },
            { ClientType.AndroidGoogle, OsFamily.Android },
            { ClientType.AndroidAmazonStandalone, OsFamily.Android },
            { ClientType.AndroidGoogleStandalone, OsFamily.Android },
            { ClientType.Appland, OsFamily.Android },
            { ClientType.ApplandStandalone, OsFamily.Android },
            { ClientType.AndroidGoogleOne, OsFamily.Android },
            { ClientType.AndroidAmazonOne, OsFamily.Android },
            { ClientType.PrasOne, OsFamily.Android },
            { ClientType.IPhone, OsFamily.Apple },
            { ClientType.IPhoneStandalone, OsFamily.Apple },
            { ClientType.IPhoneOne, OsFamily.Apple },
            { ClientType.WindowsPhoneStandalone, OsFamily.Windows },
            { ClientType.WindowsPhone, OsFamily.Windows },
            { ClientType.Windows10Standalone, OsFamily.Windows },
            { ClientType.Windows10, OsFamily.Windows },
            { ClientType.Windows10One, OsFamily.Windows },
        };
    }
}
