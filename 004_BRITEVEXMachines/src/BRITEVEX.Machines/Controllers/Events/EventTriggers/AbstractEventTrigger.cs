/*
 * Converts a source value and raises the result as an event. Execute raises only if Check passes,
 * and by default Check rejects null.
 */
using System;

namespace BRITEVEX.Machines.Controllers.Events
{
	public abstract class AbstractEventTrigger<TSource, T> : IEventTriggerSource<TSource>, IEventTrigger<T>
	{
		/// <summary>
		/// The empty default handler lets RaiseEvent run even when nothing has subscribed.
		/// </summary>
		public event Action<T> EventToRaise = delegate
		{
		};

		protected abstract T Convert(TSource source);

		public virtual void Execute(TSource source)
		{
			T val = Convert(source);
			if (Check(val))
			{
				RaiseEvent(val);
			}
		}

		protected virtual bool Check(T result)
		{
			return !object.Equals(result, null);
		}

		protected virtual void RaiseEvent(T result)
		{
			this.EventToRaise(result);
		}
	}
}
