using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders.FreeFall
{
    /// <summary>
    /// Builder of reel's start action for FreeFall game.
    /// </summary>
    internal class FreeFallStartReelActionBuilder : IIntervalActionBuilder
    {
		private readonly ReelEngine _reelEngine;
	    private readonly int _reelNumber;
		private readonly Evtero.Vector2D _reelSpeed;
	    private readonly int _accelerationDuration;
	    private readonly int _entityStartDelay;
	    private readonly int _lineCount;

	    public FreeFallStartReelActionBuilder(ReelEngine reelEngine, int reelNumber, Evtero.Vector2D reelSpeed, int accelerationDuration, int entityStartDelay, int lineCount)
	    {
		    _reelEngine = reelEngine;
		    _reelNumber = reelNumber;
		    _reelSpeed = reelSpeed;
		    _accelerationDuration = accelerationDuration;
		    _entityStartDelay = entityStartDelay;
		    _lineCount = lineCount;
	    }

	    public AbstractIntervalAction BuildAnimation()
	    {
		    var seriesBuilder = SeriesActionBuilder.CreateActionBuilder();

		    for (int line = _lineCount - 1; line >= 0; line--)
		    {
			    // A C# for-loop shares one variable across iterations, and the lambda runs later
			    // when the series reaches it. Capturing `line` directly would give every lambda
			    // the final value -1, so each iteration needs its own copy.
			    int lineIndex = line;
				seriesBuilder.Add(new DelayAction(_entityStartDelay));
				seriesBuilder.Add(new FuncIntervalAction(() => _reelEngine.StartEntity(_reelNumber, lineIndex, _reelSpeed, _accelerationDuration), true));
		    }

		    return seriesBuilder.Build();
	    }
    }
}
