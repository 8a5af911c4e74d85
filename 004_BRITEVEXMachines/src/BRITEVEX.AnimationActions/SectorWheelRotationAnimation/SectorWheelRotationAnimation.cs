/*
 * Spins a wheel node through BonusRotationAnimation and stops it on a sector chosen by index,
 * treating the wheel as sectorCount equal sectors. The constructor rejects a null wheel and a
 * count below one. Dispose releases the rotation.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using BRITEVEX.CommonViews.Rotation;

namespace BRITEVEX.AnimationActions.SectorWheelRotationAnimation
{
    public class SectorWheelRotationAnimation : IDisposable
    {
        private const float FullCircleDegrees = 360f;

        private readonly BonusRotationAnimation _rotation;
        private readonly int _sectorCount;

        public SectorWheelRotationAnimation(AbstractNode wheel, int sectorCount)
        {
            if (wheel == null)
                throw new ArgumentNullException(nameof(wheel));
            if (sectorCount <= 0)
                throw new ArgumentOutOfRangeException(nameof(sectorCount), sectorCount, "a wheel needs at least one sector");
            _sectorCount = sectorCount;
            _rotation = new BonusRotationAnimation(wheel.Game, wheel, Enumerable.Empty<AbstractNode>());
        }

        public void StartWheel(WheelSpinDirection direction)
        {
            _rotation.Run(direction);
        }

        public Task StopWheelOnSector(int sectorIndex)
        {
            // Wraps any index, including negatives, into 0..sectorCount-1. With 8 sectors, -1
            // gives ((-1 % 8) + 8) % 8 = 7, then 7 * 360 / 8 = 315 degrees.
            var index = ((sectorIndex % _sectorCount) + _sectorCount) % _sectorCount;
            return _rotation.Stop(index * FullCircleDegrees / _sectorCount);
        }

        public void Dispose()
        {
            _rotation.Dispose();
        }
    }
}
