/*
 * A scene whose completion is driven by a processor and yields no value.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public interface ICompletion
	{
		Task Complete(Processor processor);
	}
}
