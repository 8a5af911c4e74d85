/*
 * Declares one asynchronous command with no arguments and no result value.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Social.Commands
{
	public interface ITryReauthorizePermissionCommand
	{
		Task Execute();
	}
}
