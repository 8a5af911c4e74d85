/*
 * Builds an IDataMessage from the current and previous spin responses plus an incoming message,
 * and OnInitialize takes the start-game response. The mini game variant adds an overload for a
 * mini game win response.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract
{
    public interface IArtBuilder
    {
        IDataMessage Build(SpinResponseEx response, SpinResponseEx prevResponse, IDataMessage resp);

        void OnInitialize(StartGameResponseEx startGameResponse);
    }

    public interface IMiniGameArtBuilder : IArtBuilder
    {
        IDataMessage Build(SpinMiniGameWinResponse miniGameClickResponse);
    }
}
