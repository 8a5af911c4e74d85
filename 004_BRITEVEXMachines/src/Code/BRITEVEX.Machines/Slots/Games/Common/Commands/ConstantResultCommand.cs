/*
 * Command whose Result becomes the value given at construction once Execute runs; before that,
 * Result holds default(T).
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class ConstantResultCommand<T> : ICommandWithResult<T>
	{
		private readonly T _staticValue;

		public ConstantResultCommand(T staticValue)
		{
			_staticValue = staticValue;
		}
		
		public void Execute()
		{
			Result = _staticValue;
		}
		
		public T Result { get; private set; }
	}
}
