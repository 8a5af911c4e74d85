/*
 * Describes a game session: user, social network and session ids, a session token, a readiness
 * flag, client type, login mode, a PWA flag and the local creation time.
 */
using SYDENOR.Common.Model;
using System;   

namespace BRITEVEX.Contracts.Session
{
    public interface IGameSession
    {
        string UserId { get; }
        string UserSnId { get; }
        string SessionId { get; }        
        bool IsReady { get; }
        string SessionToken { get; }

        ClientType ClientType { get; }
        LoginMode LoginMode { get; }
        bool IsPwaClient { get; }

        DateTime LocalCreateTime { get; }
    }
}
