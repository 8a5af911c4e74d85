/*
 * Tracks a dog's step position and plays position-tagged scene states as it moves up or down.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame337.Rounds
{
    public class DogItem
    {
        private readonly SceneObject _dog;

        public int DogPosition { get; private set; }

        public DogItem(SceneObject dog)
        {
            // -1 marks a dog not yet placed; the first Jump or Up moves it to 0.
            DogPosition = -1;
            _dog = dog;
        }

        public Task Jump()
        {
            // The jump state uses the position before the step, so from 0 it plays jump_0 and
            // leaves the position at 1.
            var processState = _dog.ToStateAsync($"jump_{DogPosition}");
            DogPosition++;
            return processState;
        }

        public Task Up()
        {
            // Up and Sit change the position first, so from 1 Up plays up_2 and Sit plays sit_0.
            DogPosition++;
            return _dog.ToStateAsync($"up_{DogPosition}");
        }

        public Task Sit()
        {
            DogPosition--;
            return _dog.ToStateAsync($"sit_{DogPosition}");
        }

        public void Static()
        {
            _dog.ToState($"static_{DogPosition}");
        }

        public void Default()
        {
            _dog.ToState("default");
        }

        public void SetPosition(int value)
        {
            DogPosition = value;
        }
    }
}
