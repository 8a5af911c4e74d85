/*
 * Holds a local volume and derives a world volume by multiplying it by the parent's; for example,
 * 0.5 under a parent at 0.8 gives 0.4, while a root keeps its own volume.
 */
namespace Evtero.Scene
{
    public class SoundModel : IModel
    {
        private float _volume;
        private float _worldVolume;
        /// <summary>
        /// Set by the constructor and the Volume setter, ORed with the parent's flag, and never
        /// cleared in this class.
        /// </summary>
        public bool Dirty;

        public SoundModel()
        {
            _volume = 1;
            Dirty = true;
        }

        public float Volume
        {
            get { return _volume; }
            set { _volume = value; Dirty = true; }
        }

        public float WorldVolume
        {
            get { return _worldVolume; }
        }

        /// <summary>
        /// World volume is recomputed on every call, whatever Dirty holds; the parent's world
        /// volume must be calculated first.
        /// </summary>
        public void CalculateWorldParams(SoundModel parentModel)
        {
            if (parentModel != null)
            {
                Dirty |= parentModel.Dirty;
                _worldVolume = _volume * parentModel._worldVolume;
            }
            else
                _worldVolume = _volume;
        }
    }
}
