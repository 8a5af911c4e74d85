/*
 * Makes an action that changes the velocity of every reel after a given reel, passing the stored
 * velocity and duration to the reel engine when it runs.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine;


namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
		internal class ChangeVelocityFromReelAction : BaseAction
		{
				ReelEngine _engine;
				int _startReelId;
				readonly Vector2D _velocity;
				readonly int _duration;

				internal ChangeVelocityFromReelAction(ReelEngine engine, int startReelId, Vector2D velocity, int duration)
				{
						_engine = engine;
						_startReelId = startReelId;
						_velocity = velocity;
						_duration = duration;
				}

				protected override AbstractIntervalAction Build()
				{
						return new FuncAction(
								() =>
								{
										// The loop starts one past the given reel, so that reel
										// keeps its speed: with reel 1 of 5, reels 2, 3 and 4
										// change, and the last reel changes none.
										for( int i = _startReelId + 1; i < _engine.ReelConfig.ReelCount; i++)
										{
												_engine.ChangeVelocity(i, _velocity, _duration);
										}
								}, false);
				}
		}
}
