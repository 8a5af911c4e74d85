using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	/// <summary>
	/// A scene that plays itself to its end, sending its picks through the processor
	/// (Processor.WaitCompletion waits on it).
	/// </summary>
	public interface ICompletion
	{
		Task Complete(Processor processor);
	}
}
