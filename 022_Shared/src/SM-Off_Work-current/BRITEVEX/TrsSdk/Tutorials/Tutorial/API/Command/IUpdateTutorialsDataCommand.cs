/*
 * Declares an asynchronous command with no arguments that updates tutorial data; marked Obsolete.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Tutorial.Api.Command
{
    [System.Obsolete("Use ITutorialHandler instead")]
    public interface IUpdateTutorialsDataCommand
    {
		Task Execute();
	}
}
