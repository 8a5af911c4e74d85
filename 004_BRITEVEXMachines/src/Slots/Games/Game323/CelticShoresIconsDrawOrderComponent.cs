/*
 * Installs a wild-aware draw-order comparer on the icon and animated-icon renderers at start, and
 * skips either one that is not an IconsSceneObject.
 */
namespace BRITEVEX.Machines.Slots.Games.Game323 {
	using System.Collections.Generic;
	using Components;
	using ReelsEngine.ReelsSceneObjects;

	internal class CelticShoresIconsDrawOrderComponent : SlotComponentBase {
		protected override void OnStart() {
			SetIconsDrawOrderComparer(GameEnvironment.IconRenderObject as IconsSceneObject);
			SetIconsDrawOrderComparer(GameEnvironment.AnimIconRenderObject as IconsSceneObject);
		}
		
		private void SetIconsDrawOrderComparer(IconsSceneObject iconsRender) {
			if (null != iconsRender) {
				iconsRender.IconDrawOrderComparer = new CelticShoresIconsComparer(Params.WildIcons);
			}
		}
		
		private class CelticShoresIconsComparer : IComparer<ReelsEngine.IconsInfo> {
			private readonly List<int> _wildIcons;
			
			public CelticShoresIconsComparer(List<int> wildIcons) {
				_wildIcons = wildIcons;
			}
			
			/// <summary>
			/// Non-wilds compare equal to each other, and any wild sorts after any non-wild.
			/// Between two wilds the larger Y sorts later, and on equal Y the smaller X sorts
			/// later: wilds at X 0 and X 100 on one row return 1, so the left one follows.
			/// </summary>
			public int Compare(ReelsEngine.IconsInfo x, ReelsEngine.IconsInfo y) {
				bool isXWild = _wildIcons.Contains(x.Id);
				bool isYWild = _wildIcons.Contains(y.Id);
					
				if (isXWild) {
					if (isYWild) {
						//Left stack should be over right one. 
						//Upper is the right one.
						if (x.Position.Y > y.Position.Y) {
							return 1;
						}
						if (x.Position.Y < y.Position.Y) {
							return -1;
						}
						//Horizontal positions should be verified only when vertical comparing is even.
						if (x.Position.X < y.Position.X) {
							return 1;
						}
						if (x.Position.X > y.Position.X) {
							return -1;
						}
						return 0;
					}
				}
				if (isXWild) {
					return 1;
				}
				if (isYWild) {
					return -1;
				}
				return 0;
			}
		}
	}
}
