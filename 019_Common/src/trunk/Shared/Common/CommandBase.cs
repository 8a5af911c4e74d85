/*
 * Empty abstract root for commands; the protected constructor lets only subclasses create
 * instances.
 */
using Evtero.Ext;

namespace SYDENOR.Common
{
	public abstract class CommandBase
	{
		protected CommandBase()
		{
		}
	}
}
