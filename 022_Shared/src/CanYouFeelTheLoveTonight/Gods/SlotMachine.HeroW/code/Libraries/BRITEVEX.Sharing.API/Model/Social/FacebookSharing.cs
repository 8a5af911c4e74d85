/*
 * Immutable share description holding a plain action and object pair, a separate Facebook action
 * and object pair, and URL parameters. It also defines constants for the Facebook pair.
 */
using System.Collections.Generic;

namespace BRITEVEX.Sharing.API.Model.Facebook
{
    public class FacebookSharing
    {
        public FacebookSharing(string ogAction, string ogObject, string fbOgAction, string fbOgObject, IReadOnlyDictionary<string, string> ogUrlParameters)
        {
            OgAction = ogAction;
            OgObject = ogObject;
            FbOgAction = fbOgAction;
            FbOgObject = fbOgObject;
            OgUrlParameters = ogUrlParameters;
        }

        public string OgAction { get; }
        public string OgObject { get; }
        public string FbOgAction { get; }
        public string FbOgObject { get; }
        public IReadOnlyDictionary<string, string> OgUrlParameters { get; }
    }

    /// <summary>
    /// Facebook pair values carry a games. prefix, unlike the plain lower-case OgActionConstants.
    /// </summary>
    public class FbOgActionConstants
    {
        public const string Celebrate = "games.celebrate";
    }

    public class FbOgObjectConstants
    {
        public const string Victory = "games.victory";
    }
}
