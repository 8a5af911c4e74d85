using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors.Contracts
{
    public enum GameFieldMode
    {
        NextGameField,
        CurrentGameField,
    }
    
    /// <summary>
    /// Check is one field in one of the engines active in current spin
    /// </summary>
    public interface IActivityDetector
    {
        /// <summary>
        /// Is current field was active in current response. (taking account skip features)
        /// </summary>
        bool WasActive(int gameFieldIndex, SpinResponseEx spinResponseEx);
        
        /// <summary>
        /// Is this field will be active after current response. (taking account skip features)
        /// </summary>
        bool WillBeActive(int gameFieldIndex, SpinResponseEx spinResponseEx);
    }
}
