/*
 * A disposable mini game that begins with Start and exposes its result as a task.
 */
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public interface IMiniGame : IDisposable
	{
		Task<MiniGameResult> Result { get; }

		void Start();
	}
}
