/*
 * Builds this game's win-presentation actions: icon sounds timed to icon animation lengths,
 * short-blink animation data with an empty first item, and a scatter-line animation played
 * together with its sounds. The local sound builder skips item 0 of the animation data because
 * CreateShortBlinkAnimationData always puts an empty item there.
 */
using ReelNetAPI = ReelsEngine.BaseGame.ReelNetAPI;
namespace BRITEVEX.Machines.Slots.Games.Game288
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Evtero;
	using Evtero.Actions;
	using Evtero.Scene;
	using ReelsEngine;
	using ReelsEngine.BaseGame;
	using static ReelsEngine.BaseGame.ActionPlans;
	using ReelsEngine.BaseGame.Config;
	using ReelsEngine.Lines;
	using ReelsEngine.ReelsSceneObjects;
	using ReelsEngine.Win;
	using BRITEVEX.Machines.Slots.Components;
	using BRITEVEX.Machines.Slots.Components.Infra;
	using BRITEVEX.Machines.Slots.Games.Common;
	using BRITEVEX.Machines.Slots.NoWinLinesSlot;
	using Color = Evtero.Color;
	
	public class TigerActionPlanBuilder:NoWinLinesActionPlanBuilder
	{
		/// <summary>
		/// The base class gets a new FakeWildActivator in place of the wildActivator argument.
		/// </summary>
		public TigerActionPlanBuilder( 
			ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, 
			FastString animationName, IReelAnimationActivator anticipatorActivator, 
			IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, 
			List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator,
			SlotStateProvider slotState,
			IReelSoundModel regularSpinSoundModel, IReelSoundModel freeSpinSoundModel,
			List<int> iconsToExcludeLinesRegular, List<int> iconsToExcludeLinesFree, List<int> iconsToExcludeLinesGift,
			List<int> iconsToExcludeAnimRegular, List<int> iconsToExcludeAnimFree, List<int> iconsToExcludeAnimGift
		) : base( 
			engine, lineModel, lineRenderer, animationName, anticipatorActivator, new FakeWildActivator(), featureActivator, wildIcons, 
			scatterIcons, wildEnumerator, regularSpinSoundModel, freeSpinSoundModel, 
			slotState, iconsToExcludeLinesRegular, iconsToExcludeLinesFree, iconsToExcludeLinesGift, 
			iconsToExcludeAnimRegular, iconsToExcludeAnimFree, iconsToExcludeAnimGift ) { }
		
		protected override AbstractIntervalAction GetStartLineSoundAction( AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds )
		{
			return StartLineSound( data, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons );
		}
		
		/// <summary>
		/// Returns a sequence. It stops the spin sound, then plays the win sound unless in free
		/// spins. If no batch holds drawable index 2, it waits one blink cycle and stops the win
		/// sound. Then, for each non-empty batch after the first, it plays one icon's sound for the
		/// length of that batch's longest animation.
		/// </summary>
		private AbstractIntervalAction StartLineSound( AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations, IReelSoundModel sounds, List<int> wildIcons )
		{
			var element = new List<AbstractIntervalAction>();
			// The blink action is built with a null target only to read how long one full blink
			// cycle lasts.
			var blinkDummyDuration = ActionPlans.Line.Blink( null, blinkDuration, blinkIterations ).Duration;
			element.Add( ActionPlans.Sounds.Stop( sounds.GetStartSpinSound() ) );
			if( !SlotState.IsFreespins )
			{
				element.Add( ActionPlans.Sounds.Play( sounds.GetWinSound() ) );
			}
			
			var wildSoundPlayed = false;
			
			// This is the first batch containing an icon with drawable index 2, or null if there
			// is none. The same value later also picks the delay for index 3.
			var foundWin = animationData.Select( a => a.IconsBatch ).FirstOrDefault( i => i.Any( c => c.DrawableIndex == 2 ) );
			if( foundWin == null )
			{
				element.Add( ActionPlans.Delay( blinkDummyDuration ) );
				element.Add( ActionPlans.Sounds.Stop( sounds.GetWinSound() ) );
			}
			
			// The loop starts at 1 because item 0 is the empty placeholder added by
			// CreateShortBlinkAnimationData.
			for( var i = 1; i < animationData.Count; i++ )
			{
				if( animationData[i].IconsBatch.Count == 0 )
				{
					continue;
				}
				
				// The delay is the longest duration of the named animation among this batch's
				// animated icons. For example, icons lasting 0.8 and 1.2 give 1.2. If none have
				// the animation, the delay stays 0.
				var drawDuration = 0.0f;
				
				foreach( var item in animationData[i].IconsBatch )
				{
					if( item.IsAnimated )
					{
						var icon = engine.IconModel.Icon( 0, item.DrawableIndex );
						if( icon != null && icon.Actions.TryGetValue( animation, out AbstractIntervalAction intervalDuration ) )
						{
							if( intervalDuration.Duration > drawDuration )
							{
								drawDuration = intervalDuration.Duration;
							}
						}
					}
				}
				// The sound follows the first non-wild icon. For a batch [5, 7] with 5 in
				// wildIcons the index is 7, and a batch of only wilds falls back to its first
				// icon.
				var exceptWildIcons = animationData[i].IconsBatch.Select( p => p.DrawableIndex ).Except( wildIcons ).ToList();
				var index = exceptWildIcons.Count > 0 ? exceptWildIcons[0] : animationData[i].IconsBatch[0].DrawableIndex;
				
				// The first batch keyed to index 3 plays no sound and only waits: drawDuration if
				// foundWin exists, otherwise one blink cycle. Later batches keyed to index 3 play
				// their sound like any other icon.
				if( index == 3 )
				{
					if( wildSoundPlayed )
					{
						var iconSound = engine.IconModel.GetIconSound( index );
						element.Add( ActionPlans.Sounds.Play( iconSound ) );
						element.Add( ActionPlans.Delay( drawDuration ) );
						element.Add( ActionPlans.Sounds.Stop( iconSound ) );
					}
					else
					{
						wildSoundPlayed = true;
						element.Add( ( foundWin != null ) ? ActionPlans.Delay( drawDuration ) : ActionPlans.Delay( blinkDummyDuration ) );
					}
				}
				else
				{
					var iconSound = engine.IconModel.GetIconSound( index );
					element.Add( ActionPlans.Sounds.Play( iconSound ) );
					element.Add( ActionPlans.Delay( drawDuration ) );
					element.Add( ActionPlans.Sounds.Stop( iconSound ) );
				}
			}
			
			return ( element.Count > 0 ) ? (AbstractIntervalAction)new SequenceAction( element ) : new EmptyAction();
		}
		
		/// <summary>
		/// Item 0 is left empty. Item 1 covers every unique win position in regular free spins,
		/// otherwise all lines. For example, lines [1,2,3] and [2,3,4] give positions [1,2,3,4].
		/// </summary>
		protected override AnimationLinesData CreateShortBlinkAnimationData( List<ReelNetAPI.Line> winLines, List<List<int>> viewReels )
		{
			var animationData = new AnimationLinesData();
			var iconInfoData = CreateIconInfo( winLines, viewReels );
			var uniqueWinPositions = winLines.SelectMany( p => p.IconsIndexes ).Distinct().ToList();
			animationData.Add( new AnimationLinesDataItem() );
			animationData.Add( SlotState.IsRegularFreespins ? CreateFreespinIconAnimationItem( uniqueWinPositions, iconInfoData ) : CreateAllLinesAnimationItem( iconInfoData ) );
			return animationData;
		}
		
		public override AbstractIntervalAction BuildScatterLineAnimation( List<ReelNetAPI.Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds )
		{
			// The sounds argument is replaced, so the sound model always follows the current
			// free-spin state.
			sounds = SlotState.IsFreespins ? FreeSpinSoundModel : RegularSpinSoundModel;
			var animationData = CreateShortBlinkAnimationData( winLines, viewReels );
			var data = new AnimationLinesDataItem();
			// The scatter line is the first win line with LineIndex 0 whose first position shows a
			// scatter icon. A position p maps to reel p % reelCount and row p / reelCount, so with
			// 5 reels position 7 is reel 2, row 1.
			var scatterLine = winLines.FirstOrDefault( p =>
				p.LineIndex == 0 && ScatterIcons.Contains( viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount] ) );
			
			// With no scatter line, an empty item is still appended, so the data always ends with
			// a third item.
			if( scatterLine?.IconsIndexes != null )
			{
				foreach( var i in scatterLine.IconsIndexes )
				{
					data.LinesBatch.Add( new ColoringLine( Color.Yellow, lineModel.GetSymbolBoundLine( i ).Line ) );
					var reel = i % reelCount;
					var reelRow = i / reelCount;
					var q = viewReels[reel][reelRow];
					data.IconsBatch.Add( new IconIndex( reel, reelRow, q ) );
				}
			}
			
			animationData.Add( data );
			
			// The spin-sound stop runs in parallel with the animation and its sound, not before
			// them, because the whole list goes into a ParallelAction.
			var lineAnimationElement = new List<AbstractIntervalAction>
			{
				ActionPlans.Sounds.Stop( sounds.GetStartSpinSound() ),
				new ParallelAction( 
					ActionPlans.Line.StartLineAnimations( engine, lineRenderer, animationData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator ),
					ActionPlans.Sounds.StartLineSound( engine, animationData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, null ) )
			};
			
			// The extra win sound is added only when more than one line won.
			if( winLines.Count > 1 )
			{
				lineAnimationElement.Insert( 1, ActionPlans.Sounds.Play( sounds.GetWinSound() ) );
			}
			return new ParallelAction( lineAnimationElement );
		}
	}
}
