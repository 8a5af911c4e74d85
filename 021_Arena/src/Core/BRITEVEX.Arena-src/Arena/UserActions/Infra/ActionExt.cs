/*
 * Converts a MessageAction enum value into a lower-case, hyphen-separated name for analytics.
 */
using System.Text;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Arena.Arena.UserActions.Infra
{
    public static class ActionExt
    {
        public static string ToAnalyticsName(this MessageAction messageAction)
        {
            var actionName = messageAction.ToString();
            var anName = new StringBuilder();
            // Each upper-case letter is lowered and gets a hyphen before it unless it comes first.
            // For example, CollectCoupon gives collect-coupon and OpenGo4It gives open-go4-it.
            for (var i = 0; i < actionName.Length; i++)
            {
                var ch = actionName[i];
                if (char.IsUpper(ch))
                {
                    if (i > 0)
                        anName.Append("-");
                    anName.Append(char.ToLower(ch));
                }
                else
                {
                    anName.Append(ch);
                }
            }

            return anName.ToString();
        }
    }
}
