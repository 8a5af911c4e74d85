/*
 * Abstract scene for one minigame round. Subclasses provide the result-wait and restore logic,
 * while Start and End are optional hooks. The parameterless constructor leaves ScenePath null
 * unless a subclass overrides it.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.Common.Rounds
{
	public abstract class BaseRound : SceneBase
	{
		private readonly string _path;
		public BaseRound()
		{
		}

		public BaseRound(string path)
		{
			_path = path;
		}

		protected override string ScenePath
		{
			get
			{
				return _path;
			}
		}

		public virtual void Start(object parameters = null)
		{
		}

		public virtual void End()
		{
		}

		public abstract Task<object> WaitForResult(Processor processor);

		public abstract Task OnRestore(DtoBase dto);
	}
}
