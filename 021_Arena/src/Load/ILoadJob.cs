/*
 * Load job: asynchronous Load honoring a cancellation token, plus a Discard method.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Load
{
	public interface ILoadJob
	{
		Task Load(CancellationToken cancellation);

		void Discard();
	}
}
