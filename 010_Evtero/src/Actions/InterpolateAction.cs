/*
 * Drives a value of type T from StartValue to EndValue over Duration. Update turns elapsed time
 * into a fraction from 0 to 1, passes it through TimeFunction and then InterpolateFunction, and
 * publishes the result through Value. Begin and End force the start and end values and always
 * raise ValueChange. The Value setter raises it only when the value really changes.
 */
using System;

namespace Evtero.Actions
{
	public class InterpolateAction<T> : AbstractIntervalAction where T : IEquatable<T>
	{
		protected T value = default(T);

		public Func<float,float,float,float> TimeFunction;
		public Func<T,T,float,T> InterpolateFunction;

		public T StartValue;
		public T EndValue;

		public InterpolateAction ()
		{
			TimeFunction = DefaultTimeFunction;
		}

		/// <summary>
		/// Identity easing; Update always passes 0 and 1 for start and dx, and this default ignores
		/// them.
		/// </summary>
		protected float DefaultTimeFunction (float time, float start, float dx)
		{
			return time;
		}

		public override void Begin ()
		{
			base.Begin ();
			value = StartValue;
			if (ValueChange != null)
				ValueChange (value);
		}

		public override void End ()
		{
			value = EndValue;
			if (ValueChange != null)
				ValueChange (value);
			base.End ();
		}

		public InterpolateAction<T> WithParameters (float duration, T start, T end, Func<T,T,float,T> intFunc)
		{
			WithDuration (duration);
			WithValues (start,end);
			InterpolateFunction = intFunc;
			return this;
		}
		public InterpolateAction<T> WithValues (T start, T end)
		{
			StartValue = start;
			EndValue = end;
			return this;
		}

		public InterpolateAction<T> WithTimeFunction (Func<float,float,float,float> func)
		{
			TimeFunction = func;
			return this;
		}

		public InterpolateAction<T> WithInterpolateFunction (Func<T,T,float,T> func)
		{
			InterpolateFunction = func;
			return this;
		}

		public event Action<T> ValueChange;

		public T Value {
			get {
				return value;
			}
			protected set {
				if (!this.value.Equals (value)) {
					this.value = value;
					if (ValueChange != null)
						ValueChange (this.value);
				}
			}
		}

		protected override void Update (float elapsedtime, float lastupdatetime)
		{
			// Without an interpolation function, Value only moves at Begin and End.
			if (InterpolateFunction != null) {
				// With Duration 0 the fraction is 1 at once. Otherwise elapsed time is scaled by
				// InverseDiration and clamped to at most 1 before TimeFunction sees it.
				float time = Duration == 0 ? 1 : elapsedtime * InverseDiration;
				Value = InterpolateFunction (StartValue, EndValue, TimeFunction (time < 1 ? time : 1, 0, 1));
			}
		}
	}
}
