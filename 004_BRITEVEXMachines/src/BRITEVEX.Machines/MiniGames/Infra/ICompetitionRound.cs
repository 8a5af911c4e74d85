using System;
using System.Threading.Tasks;
using Evtero.Scene;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	/// <summary>
	/// A round of a competition mini game (MiniGame37's races): its scene, hung on the game's panel, and the pick that
	/// plays it through the processor.
	/// </summary>
	public interface ICompetitionRound : IDisposable
	{
		SceneObject Scene { get; }

		Task WaitForResult(Processor processor);
	}
}
