/*
 * Declares a tween driven by Update(elapsedTime), with pause, resume and stop. A struct-typed
 * variant starts from a start value, an end value, a duration and a scale function.
 */
namespace SYDENOR.Common.TinyTween
{
	public interface ITween
	{
		TweenState State { get; }

		void Pause();
		void Resume();
		void Stop(StopBehavior stopBehavior);

		void Update(float elapsedTime);
	}

	public interface ITween<T> : ITween
		where T : struct
	{
		T CurrentValue { get; }

		void Start(T start, T end, float duration, ScaleFunc scaleFunc);
	}
}
