using System;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	/// <summary>A mini game as the bonus controller runs it: started once, its result awaited, then disposed.</summary>
	public interface IMiniGame : IDisposable
	{
		Task<MiniGameResult> Result { get; }

		void Start();
	}
}
