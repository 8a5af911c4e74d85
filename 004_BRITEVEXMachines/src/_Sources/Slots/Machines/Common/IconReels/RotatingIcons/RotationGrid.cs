/*
 * Stores a reel grid's rotation state in one flat RotationInfo array, width times height long, and
 * maps (reel, line) to an index through LinearMatrixUtils, with the width as row length. Every
 * accessor reads or writes an array element in place, so every behavior holding the grid sees a
 * change at once. Indices are not checked here; an index outside the array makes the access throw
 * IndexOutOfRangeException.
 */
using System;
using Evtero;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons
{
    public class RotationGrid
    {
        /// <summary>
        /// The caller's array is kept as given, not copied, so caller and grid share its elements.
        /// </summary>
        private readonly RotationInfo[] _rotationGrid;
        private readonly int _width;
        private readonly int _height;

        public RotationGrid(int width, int height, RotationInfo[] rotationInfo)
        {
            if (rotationInfo == null)
            {
                throw new ArgumentNullException("rotationInfo");
            }

            // The array needs exactly one entry per cell, e.g. width 5 and height 3 need 15
            // entries; a mismatch throws ArgumentOutOfRangeException.
            if (width * height != rotationInfo.Length)
            {
                throw new ArgumentOutOfRangeException("rotationInfo");
            }
            
            _rotationGrid = rotationInfo;
            _width = width;
            _height = height;
        }
        
        public int GetIndexFromPosition(int reel, int line)
        {
            return LinearMatrixUtils.GetLinearIndex(reel, line, _width);
        }

        public void GetPositionFromIndex(int index, out int reel, out int line)
        {
            LinearMatrixUtils.GetPositionFromLinearIndex(index, _width, out reel, out line);
        }

        public void SetPhase(int index, RotationPhase phase)
        {
            _rotationGrid[index].Phase = phase;
        }

        public RotationPhase GetPhase(int index)
        {
            return _rotationGrid[index].Phase;
        }

        /// <summary>
        /// Added to the leading icon's Y on each Update during the linear phases.
        /// </summary>
        public void SetSpeed(int index, float speed)
        {
            _rotationGrid[index].Speed = speed;
        }
        
        public float GetSpeed(int index)
        {
            return _rotationGrid[index].Speed;
        }

        /// <summary>
        /// Both timers' durations and positions are in milliseconds; a timer is complete once its
        /// position reaches its duration.
        /// </summary>
        public void SetAccelerationTimeDuration(int index, float accelerationTimeDuration)
        {
            _rotationGrid[index].AccelerationTimeDuration = accelerationTimeDuration;
        }

        public float GetAccelerationTimeDuration(int index)
        {
            return _rotationGrid[index].AccelerationTimeDuration;
        }
        
        public void SetAccelerationTimePosition(int index, float accelerationTimePosition)
        {
            _rotationGrid[index].AccelerationTimePosition = accelerationTimePosition;
        }

        public float GetAccelerationTimePosition(int index)
        {
            return _rotationGrid[index].AccelerationTimePosition;
        }
        
        public void SetDecelerationTimeDuration(int index, float decelerationTimeDuration)
        {
            _rotationGrid[index].DecelerationTimeDuration = decelerationTimeDuration;
        }

        public float GetDecelerationTimeDuration(int index)
        {
            return _rotationGrid[index].DecelerationTimeDuration;
        }
        
        public void SetDecelerationTimePosition(int index, float decelerationTimePosition)
        {
            _rotationGrid[index].DecelerationTimePosition = decelerationTimePosition;
        }

        public float GetDecelerationTimePosition(int index)
        {
            return _rotationGrid[index].DecelerationTimePosition;
        }
        
        /// <summary>
        /// Replaces the whole icon record, position included, so callers set the position
        /// afterwards.
        /// </summary>
        public void SetLeading(int index, IconsInfo iconsInfo)
        {
            _rotationGrid[index].Leading = iconsInfo;
        }
        
        public IconsInfo GetLeading(int index)
        {
            return _rotationGrid[index].Leading;
        }
        
        public void SetTrailing(int index, IconsInfo iconsInfo)
        {
            _rotationGrid[index].Trailing = iconsInfo;
        }   
        
        public IconsInfo GetTrailing(int index)
        {
            return _rotationGrid[index].Trailing;
        }
        
        public void SetLocalCell(int index, RectangleF cell)
        {
            _rotationGrid[index].LocalCell = cell;
        }
        
        public RectangleF GetLocalCell(int index)
        {
            return _rotationGrid[index].LocalCell;
        }
        
        public void SetWorldCell(int index, RectangleF cell)
        {
            _rotationGrid[index].WorldCell = cell;
        }       
        
        public RectangleF GetWorldCell(int index)
        {
            return _rotationGrid[index].WorldCell;
        }       
        
        public void SetLeadingPosition(int index, Vector2D position)
        {
            _rotationGrid[index].Leading.Position = position;
        }
        
        public Vector2D GetLeadingPosition(int index)
        {
            return _rotationGrid[index].Leading.Position;
        }
        
        public void SetTrailingPosition(int index, Vector2D position)
        {
            _rotationGrid[index].Trailing.Position = position;
        }
        
        public Vector2D GetTrailingPosition(int index)
        {
            return _rotationGrid[index].Trailing.Position;
        }

        /// <summary>
        /// The old leading icon is dropped and the trailing icon keeps its position as the new
        /// leading one; callers then move it with ApplyContext, which also places the new trailing
        /// icon one cell above.
        /// </summary>
        public void PromoteTrailingToLeading(int index, IconsInfo newTrailing)
        {
            _rotationGrid[index].Leading = _rotationGrid[index].Trailing;
            _rotationGrid[index].Trailing = newTrailing;
        }

        /// <summary>
        /// Returns a copy of the struct; changing the copy does not change the grid.
        /// </summary>
        public RotationInfo GetRotationInfo(int currentIndex)
        {
            return _rotationGrid[currentIndex];
        }
    }
}
