/*
 * Implements the exit prompt as a no-op that always answers false without prompting.
 */
using System.Threading.Tasks;
using SYDENOR.Common;

namespace SYDENOR.Common
{
	public class ApplicationExitStub : IApplicationExit
	{
	  
		public Task<bool> PromptExit()
		{
			return Task.FromResult(false);
		}
	}
}
