namespace BRITEVEX.Shared.Common.Model
{
    public partial class GameSession
    {
        /// <summary>
        /// The user service's tokens of this session (LoginService: the session token and the refresh token it
        /// renews the session with), kept with the session's other properties.
        /// </summary>
        public UserSession UserSession
        {
            get { return GetProperty<UserSession>(nameof(UserSession)); }
            set { SetProperty(nameof(UserSession), value); }
        }

        /// <summary>
        /// The session's game manias (machines under a game mania promotion, by machine id), kept up to date by
        /// GameManiaService from the server's messages.
        /// </summary>
        public BRITEVEX.Shared.Promotion.GameMania.GameManiaRepository GameMania { get; } =
            new BRITEVEX.Shared.Promotion.GameMania.GameManiaRepository();
    }
}
