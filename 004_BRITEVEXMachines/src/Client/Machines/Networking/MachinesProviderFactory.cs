/*
 * Builds the table of response converters at construction, registering one provider for each pair
 * of server response type and client model: start game, spin, bonus, mini-game win and the three
 * multiply-win (Don) steps, each in an Nre and an Ore form where both exist. Some provider
 * instances are registered and also handed to the start-game providers. A start-game conversion
 * and the later conversions of the same type then go through one object and share whatever it
 * keeps.
 */
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Providers;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.API.Model.GameNRE;
using NreStartGameResponse = BRITEVEX.GameNRE.Model.NreStartGameResponse;
using NreSpinResponse = BRITEVEX.GameNRE.Model.NreSpinResponse;
using NreBonusGameResponse = BRITEVEX.GameNRE.Model.NreBonusGameResponse;
using NreSpinMiniGameWinResponse = BRITEVEX.GameNRE.Model.NreSpinMiniGameWinResponse;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Networking
{
	public class MachinesProviderFactory : ProviderFactory
	{
		public MachinesProviderFactory()
		{
			RegisterProviders();
		}
		private void RegisterProviders()
		{
			// One instance serves both spin and start-game conversion, so the last spin result it
			// stores after a start game is what the first following spin is compared with.
			NreSpinResponseProvider nreSpinResponseProvider = new NreSpinResponseProvider();
			OreSpinResponseProvider oreSpinResponseProvider = new OreSpinResponseProvider();
			OreMultiplyWinStartProvider oreMultiplyWinStartProvider = new OreMultiplyWinStartProvider();
			Register<NreStartGameResponse, StartGameResponseEx>(new NreStartGameResponseProvider(nreSpinResponseProvider));
			Register<StartGameResponse, StartGameResponseEx>(new OreStartGameResponseProvider(oreSpinResponseProvider, oreMultiplyWinStartProvider));
			Register<NreSpinResponse, SpinResponseEx>(nreSpinResponseProvider);
			Register<BRITEVEX.Shared.API.Model.Game.SpinResponse, SpinResponseEx>(oreSpinResponseProvider);
			Register<NreBonusGameResponse, CommonResponse>(new NreBonusResponseProvider());
			Register<BonusGameResponse, CommonResponse>(new OreBonusResponseProvider());
			Register<NreSpinMiniGameWinResponse, SpinMiniGameWinResponse>(new NreSpinMiniGameWinResponseProvider());
			Register<OreSpinMiniGameWinResponse, SpinMiniGameWinResponse>(new OreSpinMiniGameWinResponseProvider());
			
			Register<DonStartResponse, MultiplyWinResponse>(oreMultiplyWinStartProvider);	// OreMultiplyWinStartProvider
			Register<DonNextResponse, MultiplyWinResponse>(new OreMultiplyWinNextProvider());
			Register<DonCollectResponse, MultiplyWinResponse>(new OreMultiplyWinCollectProvider());
		}

		public void Dispose()
		{
		}
	}
}
