/*
 * Sets up the game's action plan builder during initialization. Big video is enabled only when the
 * pay table has an entry named "mystery symbol" (in any letter case), the root scene holds a
 * "placeholder" object and the wild background resource builds. Only then are the big-video scene
 * object, its activator and the super-stack detector created. The builder always receives the
 * flag, and it gets null for the activator and the detector when the flag is false.
 */
namespace BRITEVEX.Machines.Slots.Games.Game323 {
	using System.Linq;
	using Components;
	using Games.Common;
	using Games.Common.BigVideo;
	using BigVideoActivator = Games.Common.BigVideo.BigVideoActivator;
	using Evtero;
	using Evtero.Scene;
	using ReelsEngine;
	using Resources;
	using BRITEVEX.Shared.API.Model.GameNRE;
	
	internal class CelticShoresActionPlanBuilderComponent : ActionPlanBuilderComponent {
		public bool IsBigVideoEnabled {
			get;
			private set;
		}

		public BigVideoSceneObject BigVideo {
			get;
			private set;
		}
		
		public ResponseSuperStackDetector StackDetector {
			get;
			private set;
		}
		
		private const string WildBgPath = "wild_bg/scene.object";
		
		/// <summary>
		/// Because &amp;&amp; short-circuits, TryBuild on the wild background is attempted only
		/// after the pay table and placeholder checks pass.
		/// </summary>
		protected override void OnInitialize() {
			//It should be harmless guard condition.
			IsBigVideoEnabled = StartGameResponse.PayTable.Any(i => i.name.Equals("mystery symbol", System.StringComparison.OrdinalIgnoreCase))
					&& GameEnvironment.RootScene.FindById<SceneObject>("placeholder") != null
					&& ResourceManager.TryBuild<SceneObject>(WildBgPath);
			
			// Stays null unless big video is enabled; the builder uses it only behind the same
			// flag.
			BigVideoActivator videoActivator = null;
			if (IsBigVideoEnabled) {
				var wildBgScene = ResourceManager.Get<SceneObject>(WildBgPath);
				BigVideo = new BigVideoSceneObject(GameEnvironment.RootScene, ResourceManager, GameEnvironment.ReelEngine.InternalConfig.SymbolSize, CelticShoresConstants.HIGH_ICONS, 
						GameEnvironment.ReelEngine.ReelConfig);
				videoActivator = new CelticShoresBigVideoActivator(BigVideo, GameEnvironment.RootScene.FindById<SceneObject>("back_low_icons"), 
						wildBgScene, GameEnvironment.ReelEngine.InternalConfig.SymbolSize, CelticShoresConstants.HIGH_ICONS);

				// Sized from the slot's columns and rows and given the wild icon ids it treats as
				// stack members.
				StackDetector = new ResponseSuperStackDetector(new Size(Params.SlotColumns, Params.SlotRows), Params.WildIcons);
			}
			
			GameEnvironment.ActionPlanBuilder = new CelticShoresActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, string.Empty,
					GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, 
					Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(Params.WildSize), videoActivator, StateMachine.MakeRequest, GameEnvironment.IconModel, StackDetector, IsBigVideoEnabled);
		}
	}
}
