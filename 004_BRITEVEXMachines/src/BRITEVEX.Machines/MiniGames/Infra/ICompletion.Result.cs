/*
 * A scene that completes with a typed result when driven by a processor.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public interface ICompletion<TResult>
	{
		Task<TResult> Complete(Processor processor);
	}
}
