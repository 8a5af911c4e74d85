/*
 * Holds a wheel node and a sector count until Build creates the animation. It validates nothing
 * itself, so a null wheel or a count below one fails only when Build runs the constructor. Each
 * Build returns a new instance.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.AnimationActions.SectorWheelRotationAnimation
{
    public class SectorWheelRotationAnimationBuilder
    {
        private readonly AbstractNode _wheel;
        private readonly int _sectorCount;

        private SectorWheelRotationAnimationBuilder(AbstractNode wheel, int sectorCount)
        {
            _wheel = wheel;
            _sectorCount = sectorCount;
        }

        public static SectorWheelRotationAnimationBuilder CreateBuilder(AbstractNode wheel, int sectorCount)
        {
            return new SectorWheelRotationAnimationBuilder(wheel, sectorCount);
        }

        public SectorWheelRotationAnimation Build()
        {
            return new SectorWheelRotationAnimation(_wheel, _sectorCount);
        }
    }
}
