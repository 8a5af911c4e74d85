/*
 * Builds the game's own reels engine. After base initialization, it moves every symbol render
 * target in the icon model under the animated icon scene object.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
	public class GiantWolfReelEngineComponent : ReelEngineComponent
	{
		public GiantWolfReelEngineComponent(Game game) : base(game)
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			ReattcachRenderTargets();
		}

		protected override ReelsEngine.ReelEngine CreateReelEngine(Game game) 
			=> new GiantWolfReelsEngine(Game, GameEnvironment.IconRenderObject, GameEnvironment.AnimIconRenderObject, GameEnvironment.IconModel, GameEnvironment.ReelConfig, GameEnvironment.IconEnumerator);

		private void ReattcachRenderTargets()
		{
			// These casts throw InvalidCastException unless the environment holds a
			// GiantWolfIconModel and a SceneObject animated icon renderer.
			var iconModel = (GiantWolfIconModel)GameEnvironment.IconModel;
			var scene = (SceneObject)GameEnvironment.AnimIconRenderObject;

			foreach (var symbolRenderTarget in iconModel.SymbolRenderTargets.Values)
			{
				var oldRenerTargetParent = symbolRenderTarget.SceneParent;
				oldRenerTargetParent.RemoveChild(symbolRenderTarget, ComponentRemoveMode.KeepChildren);
				// Each target keeps its own subtree but now renders under the animated icon scene.
				scene.AddChild(symbolRenderTarget);
			}
		}
	}
}
