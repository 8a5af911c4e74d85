using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Controllers.PreloaderResults
{
    public class AdditionalBonusGameParams
    {
        public SpinResponseEx SpinResponse;
    }
}
