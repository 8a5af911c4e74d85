/*
 * Exposes two session-expiry events that callers raise through the Fire methods; both start with
 * no-op handlers, so firing with no subscribers needs no null check.
 */
using System;

namespace SYDENOR.Common.SocialNetwork
{
    public class UnauthorizedSessionHandler
    {
        public event Action SocialSessionExpired = () => { };
        public event Action GameSessionExpired =() => { };

        public void FireSocialSessionExpired()
        {
            SocialSessionExpired();
        }

        public void FireGameSessionExpired()
        {
            GameSessionExpired();
        }
    }
}
