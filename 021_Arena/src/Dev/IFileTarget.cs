/*
 * File log target with a path, returning recent logs as byte arrays.
 */
namespace BRITEVEX.Arena.Dev
{
	public interface IFileTarget
	{
		string Path { get; }

		byte[][] CollectLastLogs(int count);
	}
}
