/*
 * Runs a per-cell state machine that animates icons rolling through the cells of a reel grid. Each
 * cell's state lives in one RotationGrid that every behavior shares, so they all read and write
 * the same timers, positions and icons. StartRotation and StopRotation set a cell's phase and
 * timers and track it as active. Update, called once per frame, runs the behavior registered for
 * each active cell's phase and passes the returned status to GetNextPhase. Cells that reach Idle
 * leave the active list after the loop, and the observer hears of each phase change, then once per
 * Update.
 */
using System;
using System.Collections.Generic;
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common.IconReels.IconSource;
using BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.RotationBehavior;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons
{
    public class IconReelRotationProvider
    {
        /// <summary>
        /// Shared with every behavior built in the constructor; all per-cell state goes through it.
        /// </summary>
        protected readonly RotationGrid _rotationGrid;
        /// <summary>
        /// Linear indices of the cells Update processes, in start order; StartRotation never adds
        /// an index twice.
        /// </summary>
        private List<int> _activeIndices;
        protected IRotatingIconSource _rotationSource;
        protected IRotatingIconSource _stopSource;
        protected IRotatingIconSource _topStopSource;
        protected IRotatingIconSource _initialSource;
        /// <summary>
        /// Indexed by the integer value of a RotationPhase and sized (int)RotationPhase.Stop + 1,
        /// so every phase used here must have a value no greater than Stop.
        /// </summary>
        private IRotationBehavior[] _behaviors;
        private IRotationProviderObserver _observer;

        public IconReelRotationProvider(IRotatingIconSource initial, IRotatingIconSource topStop, IRotatingIconSource stop, IRotatingIconSource rotation, IRotationProviderObserver observer)
        {
            // Runs before any field is set; the grid is sized from the rotation source alone, so
            // all four sources must share its dimensions or an ArgumentException is thrown.
            ValidateSourcesDimensions(initial, stop, topStop, rotation);
            
            _initialSource = initial;
            _topStopSource = topStop;
            _stopSource = stop;
            _rotationSource = rotation;
            _observer = observer;
            
            //Reserving maximum amount of indexes as reel can contain lines which will be rotating
            var linearSize = LinearMatrixUtils.GetLinearSize(_rotationSource.Dimensions.Width, _rotationSource.Dimensions.Height);
            _activeIndices = new List<int>(linearSize);
            
            //Initializing RotationGrid (should have size of Reels count*LinesCount to access all icons info)
            var info = new RotationInfo[linearSize];
            for (int i = 0; i < info.Length; i++)
            {
                info[i] = new RotationInfo(i, RotationPhase.Idle);
            }
            _rotationGrid = new RotationGrid(_rotationSource.Dimensions.Width, _rotationSource.Dimensions.Height, info);
            
            //Initializing behaviors
            _behaviors = new IRotationBehavior[(int)RotationPhase.Stop+1];
            _behaviors[(int)RotationPhase.Idle] = new IdleRotationBehavior(); //idle state

            //1. Start phase
            _behaviors[(int)RotationPhase.StartRequested] = new StartRotateRotationBehavior(_rotationGrid, _initialSource, _topStopSource);
            // Starting eases the icons down over the acceleration duration; the StartRequested
            // behavior just above takes the top-stop source as its second source, which supplies
            // the trailing icon placed above the cell.
            _behaviors[(int)RotationPhase.Starting] = new AccelerateRotationBehavior(_rotationGrid);

            //2. Rotate phase
            _behaviors[(int)RotationPhase.Rotating] = new LinearRotationBehavior(_rotationGrid, _rotationSource);

            //3. Stop phase
            _behaviors[(int)RotationPhase.StopRequested] = new LinearRotationBehavior(_rotationGrid, _stopSource);
            // StopRequested, just above, keeps constant speed but reads icons from the stop source
            // and moves to Stopping on its first swap; Stopping then bounces icons from the
            // top-stop source into place over the deceleration duration.
            _behaviors[(int) RotationPhase.Stopping] = new BounceStopRotationBehavior(_rotationGrid, _topStopSource);
            // Snaps the icons into the cell and returns the status that sends the cell back to
            // Idle.
            _behaviors[(int) RotationPhase.Stop] = new StopRotateRotationBehavior(_rotationGrid);
        }

        /// <summary>
        /// Replaces the behavior for one phase; derived classes call it after the base constructor
        /// has filled the defaults, and it applies from the next Update to any cell in that phase.
        /// </summary>
        protected void CustomizeRotationBehavior(RotationPhase potationPhase, IRotationBehavior customRotationBehavior)
        {
            _behaviors[(int)potationPhase] = customRotationBehavior;
        }

        private void ValidateSourcesDimensions(IRotatingIconSource initial, IRotatingIconSource stop, IRotatingIconSource topStop, IRotatingIconSource rotation)
        {
            bool result = initial.Dimensions.Equals(stop.Dimensions) && initial.Dimensions.Equals(topStop.Dimensions) && initial.Dimensions.Equals(rotation.Dimensions);
            if (!result)
            {
                throw new ArgumentException("initial, stop, topStop, rotation must have same dimensions!");
            }
        }

        /// <summary>
        /// Restarts a cell even if it is already rotating: the phase goes back to StartRequested
        /// and the acceleration timer to zero. The duration is in milliseconds, since it is
        /// compared with elapsed milliseconds; speed is added to the leading Y on each Update, not
        /// scaled by time.
        /// </summary>
        public void StartRotation(int reel, int line, float accelerationDuration, float speed)
        {
            var index = _rotationGrid.GetIndexFromPosition(reel, line);
            if (!_activeIndices.Contains(index))
                _activeIndices.Add(index);
            
            _rotationGrid.SetPhase(index, RotationPhase.StartRequested);
            _rotationGrid.SetAccelerationTimeDuration(index, accelerationDuration);
            _rotationGrid.SetAccelerationTimePosition(index, 0);
            _rotationGrid.SetSpeed(index, speed);
        }

        /// <summary>
        /// Only writes the speed; it takes effect on the next Update in which the cell is in
        /// Rotating or StopRequested.
        /// </summary>
        public void ChangeSpeed(int reel, int line, float speed)
        {
            var index = _rotationGrid.GetIndexFromPosition(reel, line);
            _rotationGrid.SetSpeed(index, speed);
        }

        /// <summary>
        /// Ignores cells that are not active. A cell still in StartRequested has not moved, so it
        /// goes straight to Idle with the stop source's icon as leading; any other phase, Starting
        /// or Stopping included, becomes StopRequested with a fresh deceleration timer.
        /// </summary>
        public void StopRotation(int reel, int line, float decelerationDuration)
        {
            var index = _rotationGrid.GetIndexFromPosition(reel, line);
            if (_activeIndices.Contains(index))
            {
                //if rotation was only requested, go back to Idle, otherwise request stop
                RotationPhase phase = _rotationGrid.GetPhase(index) == RotationPhase.StartRequested ? RotationPhase.Idle : RotationPhase.StopRequested;
                _rotationGrid.SetPhase(index, phase);
                _rotationGrid.SetDecelerationTimeDuration(index, decelerationDuration);
                _rotationGrid.SetDecelerationTimePosition(index, 0);

                //if we don't even start rotation, setting leading to preset value (otherwise current icon will remain)
                if (phase == RotationPhase.Idle)
                {
                    _rotationGrid.SetLeading(index, RotationGridUtils.ReadSourceByIndex(index, _rotationGrid, _stopSource));
                    _activeIndices.Remove(index);
                }
            }
        }

        /// <summary>
        /// Example: a cell in Stopping whose behavior returns Stopped becomes Stop; on the next
        /// Update the Stop behavior returns Stop, GetNextPhase yields Idle, the observer hears Idle
        /// and the cell leaves the active list.
        /// </summary>
        public void Update(GameTime time)
        {
            // Finished cells are removed after the loop, so that removals do not shift the indices
            // being iterated.
            List<int> completedIndices = new List<int>();
            for (int i=0; i<_activeIndices.Count; i++)
            {
                int index = _activeIndices[i];
                RotationPhase phase = _rotationGrid.GetPhase(index);
                var result = _behaviors[(int) phase].Apply(index, time);
                RotationPhase nextPhase = GetNextPhase(phase, result);
                
                _rotationGrid.SetPhase(index, nextPhase);

                // Only real transitions are reported; a move into Starting or Stopping is reported
                // as None.
                if (phase != nextPhase)
                {
                    NotifyItemStateChanged(index, ReelStateFromRotationPhase(nextPhase));
                }

                if (nextPhase == RotationPhase.Idle)
                {
                    completedIndices.Add(index);
                }
            }

            if (completedIndices.Count > 0)
            {
                for (int i = 0; i < completedIndices.Count; i++)
                {
                    _activeIndices.Remove(completedIndices[i]);
                }
            }
            
            NotifyPostUpdate();
        }

        /// <summary>
        /// Lazy, so each entry is read from the grid when reached; each is a copy of the stored
        /// struct, and changing it does not change the grid.
        /// </summary>
        public IEnumerable<RotationInfo> EnumerateActiveIcons()
        {
            for (int i = 0; i < _activeIndices.Count; i++)
            {
                yield return _rotationGrid.GetRotationInfo(_activeIndices[i]);
            }
        }

        /// <summary>
        /// Behaviors place and move icons from this rectangle's top-left, so it must be set before
        /// the cell's StartRequested step runs.
        /// </summary>
        public void SetLocalCell(int reel, int line, RectangleF localCell)
        {
            var index = _rotationGrid.GetIndexFromPosition(reel, line);
            _rotationGrid.SetLocalCell(index, localCell);
        }
        
        public void SetWorldCell(int reel, int line, RectangleF worldCell)
        {
            var index = _rotationGrid.GetIndexFromPosition(reel, line);
            _rotationGrid.SetWorldCell(index, worldCell);
        }

        public bool HasAnyActiveIcons()
        {
            return _activeIndices.Count > 0;
        }

        public IconReelSlotState GetRotationState(int reel, int line)
        {
            var index = _rotationGrid.GetIndexFromPosition(reel, line);
            RotationPhase phase = _rotationGrid.GetPhase(index);
            return ReelStateFromRotationPhase(phase);
        }

        /// <summary>
        /// A Stop status sends any phase to Idle; StartRequested always moves to Starting; other
        /// phases advance only on their matching status (Started, Swap, Stopped). Example: Rotating
        /// with Swap stays Rotating, while StopRequested with Swap becomes Stopping.
        /// </summary>
        private RotationPhase GetNextPhase(RotationPhase currentPhase, RotatingItemStatus currentStatus)
        {
            RotationPhase nextPhase = currentPhase;
            if (currentStatus == RotatingItemStatus.Stop)
            {
                nextPhase = RotationPhase.Idle;
            }else if (currentPhase == RotationPhase.StartRequested)
            {
                nextPhase = RotationPhase.Starting;
            }
            else if (currentPhase == RotationPhase.Starting && currentStatus == RotatingItemStatus.Started)
            {
                nextPhase = RotationPhase.Rotating;
            }
            else if (currentPhase == RotationPhase.StopRequested && currentStatus == RotatingItemStatus.Swap)
            {
                nextPhase = RotationPhase.Stopping;
            }
            else if (currentPhase == RotationPhase.Stopping && currentStatus == RotatingItemStatus.Stopped)
            {
                nextPhase = RotationPhase.Stop;
            }

            return nextPhase;
        }
        
        private void NotifyItemStateChanged(int index, IconReelSlotState newState)
        {
            if (_observer != null)
            {
                int reel, line;
                _rotationGrid.GetPositionFromIndex(index, out reel, out line);
                _observer.OnIconReelStateChanged(reel, line, newState);
            }
        }

        private void NotifyPostUpdate()
        {
            if (_observer != null)
            {
                _observer.OnPostUpdateRotationProvider();
            }
        }
        
        /// <summary>
        /// Starting and Stopping fall through to None; Stop and StopRequested both count as
        /// Stopping.
        /// </summary>
        private IconReelSlotState ReelStateFromRotationPhase(RotationPhase currentPhase)
        {
            var result = IconReelSlotState.None;
            
                
            if (currentPhase == RotationPhase.Idle)
            {
                result = IconReelSlotState.Idle;
            }
            else if (currentPhase == RotationPhase.Stop || currentPhase == RotationPhase.StopRequested)
            {
                result = IconReelSlotState.Stopping;
            }
            else if (currentPhase == RotationPhase.StartRequested || currentPhase == RotationPhase.Rotating)
            {
                result = IconReelSlotState.Animating;
            }

            return result;
        }
    }
}
