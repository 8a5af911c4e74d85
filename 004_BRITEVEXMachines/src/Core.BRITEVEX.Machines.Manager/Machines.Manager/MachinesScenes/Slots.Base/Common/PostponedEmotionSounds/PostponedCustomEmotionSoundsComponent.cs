/*
 * Loads emotion sounds from a fixed library path. On initialization, after InitEmotionsRoot is
 * called with "emotion", it moves the emotion root node out of its current parent so that it sits
 * directly under the game's root scene.
 */
using Evtero;
using Evtero.Scene.V3;

using ReelsEngine.BaseGame.Components;

using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.PostponedEmotionSounds
{
    public class PostponedCustomEmotionSoundsComponent : PostponedEmotionSoundsComponent
    {
        /// <summary>
        /// Path to lib with emotions.
        /// </summary>
        protected override string Path
        {
            get
            {
                return "slot/sounds/sounds.object";
            }
        }
        
        public PostponedCustomEmotionSoundsComponent(Game game, BetManager betManager)
            : base(game, betManager)
        {
        }
        
        protected override void OnInitialize()
        {
            InitEmotionsRoot("emotion");
            ((ContainerNode) EmotionsRoot.Parent).RemoveChild(EmotionsRoot);
            GameEnvironment.RootScene.AddChild(EmotionsRoot);
        }
    }
}
