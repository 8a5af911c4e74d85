/*
 * Scene component that attaches externally loaded resources into named container nodes of the
 * game's root scene. The With methods queue pairs of resource path and holder id. OnInitialize
 * creates each resource with the scene factory and adds it as a child of the ContainerNode found
 * under that id, so only pairs queued before it runs are attached.
 */
using System.Collections.Generic;
using Evtero;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.V3
{
    public class AddExternalV3ResourceToV2RootSceneComponent : SlotComponentBase
    {
        private readonly Game _game;
        private readonly List<KeyValuePair<string, string>> _externalResourcesParams;

        public AddExternalV3ResourceToV2RootSceneComponent(Game game)
        {
            _game = game;
            _externalResourcesParams = new List<KeyValuePair<string, string>>();
        }

        public void WithExternalResourceParams(string externalResourcePath, string holderId)
        {
            _externalResourcesParams.Add(new KeyValuePair<string, string>(externalResourcePath, holderId));
        }

        public void WithExternalJackpotResource(string jackpotResourcePath)
        {
            // Uses the fixed holder id jackpot_holder.
            _externalResourcesParams.Add(new KeyValuePair<string, string>(jackpotResourcePath, "jackpot_holder"));
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            foreach (var externalResourcePair in _externalResourcesParams)
            {
                var externalResource = ResourceUtils.CreateAndInitializeExt(SceneFactory, externalResourcePair.Key);
                GameEnvironment.RootScene.BfSearch<Evtero.Scene.V3.ContainerNode>(externalResourcePair.Value).AddChild(externalResource);
            }
        }
    }
}
