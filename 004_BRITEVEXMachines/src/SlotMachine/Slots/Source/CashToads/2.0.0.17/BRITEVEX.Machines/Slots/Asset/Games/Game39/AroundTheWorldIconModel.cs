/*
 * Icon model that wraps each reel's "bonus_<reel>" scene object in its own node when it is
 * constructed. For non-animated requests of the bonus icon index it returns that wrapper. Animated
 * requests and all other icon indices fall through to DefaultIconModel.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Games.Game39
{
	class AroundTheWorldIconModel : DefaultIconModel
	{
		private readonly Dictionary<int, ReferenceModelSceneObject> _scatterIcons;

		public AroundTheWorldIconModel( SceneObject icons
									  , SceneObject soundsScene
									  , IIconNameConvention nameConvention
									  , FastString animationName
									  , int reelsCount )
			: base( icons
				  , soundsScene
				  , nameConvention
				  , animationName )
		{
			_scatterIcons = new Dictionary<int, ReferenceModelSceneObject>( reelsCount );

			for( var i = 0; i < reelsCount; i++ )
			{
				// With reelsCount 5 the ids are bonus_0 to bonus_4; an id that is not found stores
				// null for that reel.
				var scatter = CreateWrap( icons, string.Format( "bonus_{0}", i ) );
				_scatterIcons[i] = scatter;
			}
		}

		private ReferenceModelSceneObject CreateWrap( SceneObject icons, string id )
		{
			var icon = icons.FindById<SceneObject>( id );
			if( icon == null )
				return null;

			var wrapper = new ReferenceModelSceneObject( icon.Game, null );

			var parent = (SceneObject) icon.Parent;
			// The icon is detached first so it can be re-added under the wrapper, and the wrapper
			// is then added to the old parent.
			parent.RemoveChild( icon, ComponentRemoveMode.RemoveOnly );

			wrapper.AddChild( icon );
			parent.AddChild( wrapper );
			return wrapper;
		}

		protected override SceneObject GetIconInternal( int reelIndex, int iconIndex, bool animated )
		{
			if( animated )
				return base.GetIconInternal( reelIndex, iconIndex, true );

			switch( iconIndex )
			{
				case AroundTheWorldConsts.BonusIconIndex:
					// A reel index with no entry in the dictionary throws KeyNotFoundException.
					return _scatterIcons[reelIndex];

				default:
					return base.GetIconInternal( reelIndex, iconIndex, false );
			}
		}
	}
}
