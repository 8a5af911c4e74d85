/*
 * Wraps an array of short profiles. Empty and WithError both hold empty arrays but are separate
 * instances, so a failed lookup can be told apart only by reference.
 */
using Core.Utils;

namespace BRITEVEX.Profile.API.Model
{
    public class ShortProfileInfoList
    {
        public ShortProfileInfo[] ShortProfiles { get; }

        public static readonly ShortProfileInfoList Empty = new ShortProfileInfoList(Array<ShortProfileInfo>.Empty);
        public ShortProfileInfoList(ShortProfileInfo[] shortProfiles)
        {
            ShortProfiles = shortProfiles;
        }

        public static readonly ShortProfileInfoList WithError = new ShortProfileInfoList(Array<ShortProfileInfo>.Empty);
    }
}
