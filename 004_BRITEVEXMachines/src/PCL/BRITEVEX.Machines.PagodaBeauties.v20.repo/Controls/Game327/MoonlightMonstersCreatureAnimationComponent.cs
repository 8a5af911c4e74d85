/*
 * Abstract base for creature animation components. The subclass supplies the scene and creature
 * names, the build and hide animations and the free-spin start and end hooks. Load registers the
 * scene by name, and InitWildObjects later fetches it from ResourceManager, allocates one
 * placeholder per reel cell and finds the named scene objects. CollectStaticActions turns a batch
 * of cell indexes into a parallel action that switches each present placeholder to its static
 * form. On dispose, every non-null placeholder is disposed.
 */
namespace BRITEVEX.Machines.Slots.Games.Game327
{
    using System.Collections.Generic;
    using System.Linq;
    using Evtero;
    using Evtero.Actions;
    using BRITEVEX.Machines.Resources;
    using Evtero.Scene;
    using Evtero.Translate;
    using Networking.Model;
    using Components;
    using Resources;

    internal abstract class MoonlightMonstersCreatureAnimationComponent : SlotComponentBase
    {
        protected const int BatchSize = 3;

        /// <summary>
        /// Sized rows times columns, so 3 rows and 5 columns give 15 cells. Entries start as null,
        /// and both CollectStaticActions and OnDispose skip null entries.
        /// </summary>
        protected MoonlightMonstersWildObject[] Placeholders;
        protected SceneObject Lines;
        protected SceneObject Container;
        protected SceneObject WelcomeSound;
        protected internal SceneObject Scene;
        protected SceneObject Creature;
        protected SceneObject Sprite;

        protected abstract string SceneName { get; }
        protected abstract string CreatureName { get; }

        /// <summary>
        /// The same SceneName is used later to get the scene from ResourceManager, so this
        /// registration must happen first.
        /// </summary>
        public override void Load(IResourceBuilder resourceBuilder)
        {
            resourceBuilder.Build<SceneObject>(SceneName);
        }

        internal abstract AbstractIntervalAction BuildAnimation(SpinResponseEx response);
        internal abstract AbstractIntervalAction HideAnimation(SpinResponseEx response);

        internal abstract void OnFreeSpinStart(SpinResponseEx response);
        internal abstract void OnFreeSpinEnd(SpinResponseEx response);

        protected virtual void InitWildObjects()
        {
            Placeholders = new MoonlightMonstersWildObject[Params.SlotRows * Params.SlotColumns];

            Scene = ResourceManager.Get<SceneObject>(SceneName);
            // Lines and Container are searched in the root scene, while the other objects are
            // searched inside the loaded scene.
            Lines = GameEnvironment.RootScene.BFSearch<SceneObject>("lines_holder");
            Container = GameEnvironment.RootScene.BFSearch<SceneObject>("anim_icons_holder");
            WelcomeSound = Scene.BFSearch<SceneObject>("welcome_sound");
            Creature = Scene.BFSearch<SceneObject>(CreatureName);
            Sprite = Scene.BFSearch<SceneObject>("wild_static");
            Sprite.Visible = false;
        }

        protected AbstractIntervalAction CollectStaticActions(IEnumerable<int> batch)
        {
            // Null cells are filtered out before each index is captured. An empty batch, or one
            // whose cells are all null, yields a ParallelAction with no children.
            return new ParallelAction(batch.Where(p => Placeholders[p] != null).Select(i => new FuncAction(() => Placeholders[i].ToStatic(), true)).Cast<AbstractIntervalAction>().ToList());
        }

        protected override void OnDispose()
        {
            // Depends on InitWildObjects having created the array; null cells are skipped.
            foreach (var wildObject in Placeholders.Where(p => p != null))
            {
                wildObject.Dispose();
            }

            base.OnDispose();
        }
    }
}
