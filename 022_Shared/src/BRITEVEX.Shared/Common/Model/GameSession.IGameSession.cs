/*
 * Exposes this game session through the shared IGameSession contract with explicit members. Each
 * member tolerates a missing underlying session by returning null, false or a default.
 */
using System;

namespace BRITEVEX.Shared.Common.Model
{
    public partial class GameSession : BRITEVEX.Contracts.Session.IGameSession
    {
        /// <summary>
        /// Captured once, when the object is constructed, in local time rather than UTC.
        /// </summary>
        private readonly DateTime _localCreateTime = DateTime.Now;

        string BRITEVEX.Contracts.Session.IGameSession.UserId => Session?.UserId;

        string BRITEVEX.Contracts.Session.IGameSession.UserSnId => Session?.UserSnId;

        string BRITEVEX.Contracts.Session.IGameSession.SessionId => Session?.SessionId;

        /// <summary>
        /// Ready requires both the server session and the user info. Either alone is not enough.
        /// </summary>
        bool BRITEVEX.Contracts.Session.IGameSession.IsReady => Session != null && UserInfo != null;

        string BRITEVEX.Contracts.Session.IGameSession.SessionToken => UserSession?.SessionToken;

        SYDENOR.Common.Model.ClientType BRITEVEX.Contracts.Session.IGameSession.ClientType =>
            Session == null ? default(SYDENOR.Common.Model.ClientType) : (SYDENOR.Common.Model.ClientType)(int)Session.ClientType;

        BRITEVEX.Contracts.Session.LoginMode BRITEVEX.Contracts.Session.IGameSession.LoginMode => LoginMode;

        DateTime BRITEVEX.Contracts.Session.IGameSession.LocalCreateTime => _localCreateTime;
    }
}
