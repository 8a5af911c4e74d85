/*
 * Log sink that takes a format string and params arguments for each line written.
 */
namespace Evtero.Dev {
	public interface ILogOuput {
		void WriteLine(string format, params object[] args);
	}
}
