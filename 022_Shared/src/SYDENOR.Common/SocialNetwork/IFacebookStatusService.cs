/*
 * Starts status checking and exposes a FacebookStatusSuccess event; it is disposable, so its owner
 * must release it.
 */
using System;

namespace SYDENOR.Common.SocialNetwork
{
    public interface IFacebookStatusService : IDisposable
    {
        void StartChecking();
        event Action FacebookStatusSuccess;
    }
}
