/*
 * Per-cell rotation record kept in RotationGrid's array: phase, leading and trailing icons with
 * their positions, local and world cells, speed, and acceleration and deceleration timers in
 * milliseconds. The constructor sets every field other than index and phase to a new or zero
 * value.
 */
using Evtero;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons
{
    public struct RotationInfo
    {
        /// <summary>
        /// Equals the element's position in the grid array, as set by the provider.
        /// </summary>
        public readonly int LinearIndex;
        
        public RotationPhase Phase;
        public IconsInfo Leading;
        public IconsInfo Trailing;
        public RectangleF LocalCell; //this is local cell size
        public RectangleF WorldCell; //this is world cell size
        public float Speed;

        public float AccelerationTimeDuration;
        public float AccelerationTimePosition;
        
        public float DecelerationTimeDuration;
        public float DecelerationTimePosition;
        
        public RotationInfo(int linearIndex, RotationPhase initialPhase)
        {
            LinearIndex = linearIndex;
            Phase = initialPhase;
            Leading = new IconsInfo();
            Trailing = new IconsInfo();
            LocalCell = new RectangleF();
            WorldCell = new RectangleF();
            Speed = 0f;
            AccelerationTimeDuration = 0f;
            AccelerationTimePosition = 0f;
            DecelerationTimeDuration = 0f;
            DecelerationTimePosition = 0f;
        }
    }   
}
