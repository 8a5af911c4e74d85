/*
 * Builds the game 307 wild activator from the preloaded "wild.object" resource. It moves two
 * receivers per column and one animation object per wild into the scene's "anim_icons_holder". It
 * then records which objects each reel and icon uses, and replaces the environment's wild
 * activator with the result.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game307
{
	internal class MermaidMoneyWildActivatorComponent : WildActivatorComponent
	{
		public override void Load(IResourceBuilder resourceBuilder)
		{
			// Loading the resource here is what lets CreateWildActivator fetch it from
			// ResourceManager during initialization.
			resourceBuilder.Build<SceneObject>("wild.object");
		}

		protected override void OnInitialize()
		{
			GameEnvironment.WildActivator = CreateWildActivator();
		}

		private IReelAnimationActivator CreateWildActivator()
		{
			var animIconsHolder = GameEnvironment.RootScene.BFSearch<SceneObject>("anim_icons_holder");
			// wild.object contains receiver_* and icon_13rt..icon_16rt
			var wildHolder = ResourceManager.Get<SceneObject>("wild.object");
			// two wild receivers for each column
			var receivers = new SceneObject[Params.SlotColumns][];

			var symbolSize = GameEnvironment.ReelConfig.SymbolSize;
			for (int i = 0; i < Params.SlotColumns; i++)
			{
				var reelReceivers = new List<SceneObject>();
				// move receiver to the correct position
				for (int j = 0; j < 2; j++)
				{
					// Receiver ids run down the columns first, then a second row. For example,
					// with 5 columns, column 2 takes receiver_2 for j 0 and receiver_7 for j 1.
					var receiver = wildHolder.FindById<SceneObject>(string.Format("receiver_{0}", i + Params.SlotColumns * j));
					// Each receiver starts at the icon render object's position, shifted right by
					// one symbol width per column. Its Y is set later by the activator's Start.
					receiver.Model.Position = ((SceneObject)GameEnvironment.IconRenderObject).Model.Position + new Evtero.Vector2D(symbolSize.X * i, 0);
					// A receiver is soft-removed from the resource before it is added to the
					// holder, so it has a single parent.
					receiver.SceneParent.RemoveChild(receiver, ComponentRemoveMode.Soft);
					reelReceivers.Add(receiver);

					animIconsHolder.AddChild(receiver);
				}

				receivers[i] = reelReceivers.ToArray();
			}

			var animations = new Dictionary<int, SceneObject>();
			foreach (var wild in Params.WildIcons)
			{
				// only two animations
				var iconToFind = wild % 2 > 0 ? wild + 1 : wild;
				var findIconName = Evtero.FastString.Make("icon_" + iconToFind.ToString() + "rt");
				var icon = wildHolder.FindById<SceneObject>(findIconName);
				// do not change anything, icon already exists (i.e. third reel wild icons)
				if (icon != null)
				{
					// An animation found in the resource is hidden and moved into the holder.
					icon.Visible = false;
					icon.SceneParent.RemoveChild(icon, ComponentRemoveMode.Soft);
					animIconsHolder.AddChild(icon);
				}
				else
				{
					// The fallback covers a second wild sharing the same name. For example, after
					// wild 13 has moved icon_14rt, wild 14 finds it in the holder instead.
					icon = animIconsHolder.FindById<SceneObject>(findIconName);
				}

				// all used instances for one icon should be the same
				animations.Add(wild, icon);
			}

			return new MermaidMoneyWildActivator(receivers, animations, symbolSize);
		}
	}
}
