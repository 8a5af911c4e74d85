using System;

namespace BRITEVEX.Shared.Common.Model
{
    /// <summary>
    /// The session in the newer session contract (IGameSession, which session tracking and the analytics' session
    /// credential read): the server session's ids and client type, the user service's token, the login mode in the
    /// contract's terms, and when the app made the session.
    /// </summary>
    public partial class GameSession : BRITEVEX.Contracts.Session.IGameSession
    {
        private readonly DateTime _localCreateTime = DateTime.Now;

        string BRITEVEX.Contracts.Session.IGameSession.UserId => Session?.UserId;

        string BRITEVEX.Contracts.Session.IGameSession.UserSnId => Session?.UserSnId;

        string BRITEVEX.Contracts.Session.IGameSession.SessionId => Session?.SessionId;

        // ready once the server session is there and the user's state was set on it
        bool BRITEVEX.Contracts.Session.IGameSession.IsReady => Session != null && UserInfo != null;

        string BRITEVEX.Contracts.Session.IGameSession.SessionToken => UserSession?.SessionToken;

        // both ClientType enums carry the server's client type numbers
        SYDENOR.Common.Model.ClientType BRITEVEX.Contracts.Session.IGameSession.ClientType =>
            Session == null ? default(SYDENOR.Common.Model.ClientType) : (SYDENOR.Common.Model.ClientType)(int)Session.ClientType;

        BRITEVEX.Contracts.Session.LoginMode BRITEVEX.Contracts.Session.IGameSession.LoginMode => LoginMode;

        DateTime BRITEVEX.Contracts.Session.IGameSession.LocalCreateTime => _localCreateTime;
    }
}
