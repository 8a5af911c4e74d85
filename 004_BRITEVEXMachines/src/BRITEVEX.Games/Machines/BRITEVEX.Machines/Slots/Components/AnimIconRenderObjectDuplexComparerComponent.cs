/*
 * Lets each subclass supply a duplex comparer. The icon scene object then sorts its draw order
 * with a composite of that comparer and a comparer on icon Y and X.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.IconComparers;
using BRITEVEX.Machines.UI;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
	using IconsSceneObject = global::ReelsEngine.ReelsSceneObjects.IconsSceneObject;

	public abstract class AnimIconRenderObjectDuplexComparerComponent: AnimIconRenderObjectComponent
	{
		protected abstract DuplexIconComparer GetDuplexIconComparer();

		public AnimIconRenderObjectDuplexComparerComponent(Game game) : base(game)
		{
		}

		protected override IconsSceneObject CreateIconSceneObject()
		{
			return new IconsSceneObject(Game)
			{
				IconDrawOrderComparer = new CompositeComparer<IconsInfo>(
					GetDuplexIconComparer(),
					new SimpleIconComparer(SimpleIconComparer.CompareIconsYandX))
			};
		}
	}
}
