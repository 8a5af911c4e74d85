/*
 * A disposable round with a scene and a result task that is driven by a processor.
 */
using System;
using System.Threading.Tasks;
using Evtero.Scene;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public interface ICompetitionRound : IDisposable
	{
		SceneObject Scene { get; }

		Task WaitForResult(Processor processor);
	}
}
