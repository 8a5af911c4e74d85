/*
 * Gives the icons scene object a custom draw-order comparer. Icons with id 0 sort after all
 * others, and icons within the same group sort by their Y position.
 */
using System.Collections.Generic;
using Evtero;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game326
{
	internal class PagodaBeautiesIconRenderObjectComponent : IconRenderObjectComponent
	{
		private readonly Game _game;

		#region Classes
		private class Comparer : IComparer<IconsInfo>
		{
			#region Methods
			public int Compare( IconsInfo x, IconsInfo y )
			{
				bool isWildX = x.Id == 0;
				bool isWildY = y.Id == 0;
				// When only one of the two icons has id 0, that icon sorts later. For example, ids
				// 0 and 5 put the 0 after the 5.
				if (isWildX != isWildY)
					return isWildX ? +1 : -1;
				
				// Icons in the same group are ordered by Y position, lower Y first.
				return x.Position.Y.CompareTo( y.Position.Y );
			}
			#endregion
		}
		#endregion

		#region Constructors
		public PagodaBeautiesIconRenderObjectComponent( Game game ) : base( game )
		{
			_game = game;
		}
		#endregion

		#region Methods
		protected override IconsSceneObject CreateIconSceneObject()
		{
			return new IconsSceneObject(_game, null) {IconDrawOrderComparer = new Comparer()};
		}
		#endregion
	}
}
