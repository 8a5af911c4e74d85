/*
 * Read-only title, description and URL parameters for a share. The dictionary is stored by
 * reference without a null check, so changes made through the caller's original dictionary stay
 * visible here.
 */
using System.Collections.Generic;

namespace BRITEVEX.Sharing.API.Model.Social
{
    public class SocialSharing
    {
        public SocialSharing(string title, string description, IReadOnlyDictionary<string, string> urlParameters)
        {
            Title = title;
            Description = description;
            UrlParameters = urlParameters;
        }

        public readonly string Title;
        public readonly string Description;
        public readonly IReadOnlyDictionary<string, string> UrlParameters;
    }
}
