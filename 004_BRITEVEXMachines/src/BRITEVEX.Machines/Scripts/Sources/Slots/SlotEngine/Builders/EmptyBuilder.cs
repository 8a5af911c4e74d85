/*
 * Art builder that contributes nothing: Build returns the shared empty message and initialization
 * does nothing.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;

namespace BRITEVEX.Machines.SlotEngine.Builders
{
    public class EmptyBuilder: IArtBuilder
    {
        public IDataMessage Build(SpinResponseEx response, SpinResponseEx prevResponse, IDataMessage resp) => Message.EmptyMsg;
        public void OnInitialize(StartGameResponseEx startGameResponse) { }
    }
}
