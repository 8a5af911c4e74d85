/*
 * Creates one line scene object per reel engine, each textured with "line.png" and attached under
 * that engine's "lines_holder_{index}" container found with BfSearch. Clearing drawable lines then
 * clears every engine's object, so it relies on OnInitialize having filled LineRenderObjects.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Evtero;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Configs;
using BRITEVEX.Machines.UI;
using Evtero.Graphics;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public class MultiEngineLineRendererComponent : LineRendererComponent
    {
        public ReadOnlyCollection<LinesSceneObject> LineRenderObjects;


        private const string LineBitmapName = "line.png";
        private const string LinesHolderTemplate = "lines_holder_{0}";
        private readonly Game _game;
        private readonly MultiEngineReelConfigComponent _configComponent;

        public MultiEngineLineRendererComponent(Game game, MultiEngineReelConfigComponent configComponent) : base(game)
        {
            _game = game;
            _configComponent = configComponent;
        }

        protected override void OnInitialize()
        {
            var linesSceneObjects = new List<LinesSceneObject>();

            for (var engineIndex = 0; engineIndex < _configComponent.EnginesCount; engineIndex++)
            {
                var lineRenderObject = new LinesSceneObject(_game);
                // Passes the scene object itself to the loader along with the bitmap name.
                lineRenderObject.Texture = ResourceFactory.Load<Texture2D>(LineBitmapName, lineRenderObject);
                GameEnvironment.RootScene.BfSearch<ContainerNode>(string.Format(LinesHolderTemplate, engineIndex)).AddChild(lineRenderObject);
                linesSceneObjects.Add(lineRenderObject);
            }

            // Index i holds engine i's object, in loop order.
            LineRenderObjects = linesSceneObjects.AsReadOnly();
        }

        protected override void HandleClearDrawableLines()
        {
            // Each call clears all engines at once, not just one field.
            foreach (var lineRenderObject in LineRenderObjects)
            {
                ClearDrawableLines(lineRenderObject);
            }
        }
    }
}
