/*
 * Read-only session flags for the TRS feature, built from four values: enablement, session type,
 * registration state and status bonus. The derived flags compare the registration string exactly
 * with two fixed states and the session type with 1, so a null registration leaves both new-user
 * flags false.
 */
using BRITEVEX.Trs.API.Contracts;

namespace BRITEVEX.Trs.API.Model
{
    public class TrsSessionState : ITrsSessionStateProvider
    {
        /// <summary>
        /// Takes the same parameters as the constructor, so a caller can obtain instances through a
        /// delegate.
        /// </summary>
        public delegate TrsSessionState Factory(bool isTrsEnabled, int sessionType, string registrationType, double statusBonus);

        private const string NewRenvatraUserState = "NEW_RENVATRA_USER";
        private const string NewTelraniaUserState = "NEW_TELRANIA_USER";
        private const int WelcomeBonusSessionType = 1;

        private readonly bool _isTrsEnabled;
        private readonly double _statusBonus;
        private readonly string _registrationState;
        private readonly int _sessionType;

        public bool IsTrsEnabled => _isTrsEnabled;
        public double StatusBonus => _statusBonus;
        public bool IsNewRenvatraUser => _registrationState == NewRenvatraUserState;
        public bool IsNewTelraniaUser => _registrationState == NewTelraniaUserState;
        public bool IsWelcomeBonusSession => _sessionType == WelcomeBonusSessionType;

        public TrsSessionState(bool isTrsEnabled, int sessionType, string registrationType, double statusBonus)
        {
            _isTrsEnabled = isTrsEnabled;
            _sessionType = sessionType;
            _registrationState = registrationType;
            _statusBonus = statusBonus;
        }
    }
}
