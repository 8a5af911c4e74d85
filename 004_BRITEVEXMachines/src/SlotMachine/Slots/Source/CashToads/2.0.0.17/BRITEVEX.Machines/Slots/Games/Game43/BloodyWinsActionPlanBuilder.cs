/*
 * Action plan builder with its own win-line presentation. Wilds on reels touched by a win line get
 * start and stop activator animations, and a wild that fills every visible row overwrites that
 * reel. Each paying line becomes its own animation item tagged with the wild it contains. Spin
 * start loops the start-spin sound, and BloodyWinsActionPlans draws and sounds the lines.
 */
using System.Linq;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Infra.SpinController;
using BRITEVEX.Machines.Slots.Games.Common;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

namespace BRITEVEX.Machines.Slots.Games.Game43
{
	class BloodyWinsActionPlanBuilder : BaseActionPlanBuilder
	{
		public BloodyWinsActionPlanBuilder( ReelEngine engine
		                                  , ILineModel lineModel
		                                  , IReelsLinesObject lineRenderer
		                                  , FastString animationName
		                                  , IReelAnimationActivator anticipatorActivator
		                                  , IReelAnimationActivator wildActivator
		                                  , IReelAnimationActivator featureActivator
		                                  , List<int> wildIcons
		                                  , List<int> scatterIcons
										  , IWildEnumerator wildEnumerator )
			:base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{}

		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan( List<List<int>> viewReels
		                                                                   , IAnticipationConfig config
		                                                                   , ISpinConfig spinConfig
		                                                                   , IReelSoundModel sounds )
		{
			return BonusBlinkActionBlanBuilder.AnticipationSpinStop( engine, viewReels, config, spinConfig, anticipatorActivator, sounds );
		}

		public override AbstractIntervalAction BuildStopRegularSpinPlan( List<List<int>> viewReels
																	   , ISpinConfig config
																	   , IReelSoundModel sounds )
		{
			return Spin.RegularSpinStop( engine, config.SpinStopDelay, viewReels, sounds );
		}

		public override AbstractIntervalAction BuildStartSpinPlan( ISpinConfig config
																 , IReelSoundModel sounds
																 , IAnticipationConfig anticipatorConfig )
		{
			// Line is aliased to ReelNetAPI.Line in this file, so ClearLines is named in full. The
			// start-spin sound loops here, and BloodyWinsAlwaysStopSoundComponent stops the
			// start-spin sound when the last reel stops.
			return new SequenceAction
				   (
					   BuildStopAnticipatorAnimations( anticipatorConfig ),
					   ReelsEngine.BaseGame.ActionPlans.Line.ClearLines( lineRenderer ),
					   Sounds.PlayLooping( sounds.GetStartSpinSound() ),
					   Spin.SpinStart( engine,
									   config.SpinStartDelay,
									   new Vector2D( 0, config.SpinSpeed ),
									   config.AccelerationDuration )
				   );
		}

		/// <summary>
		/// This method writes into viewReels when a wild covers a whole reel, so the caller's reel
		/// lists show the expanded wild afterwards, and the line animations below receive that same
		/// list.
		/// </summary>
		public override AbstractIntervalAction BuildRegularLineAnimation( List<Line> winLines
																	, List<List<int>> viewReels
																	, ISpinConfig config
																	, IReelSoundModel sounds )
		{
			var linesData = new AnimationLinesData();
			var linesItem = new AnimationLinesDataItem();

			foreach( var line in winLines.Where( line => line.LineIndex != 0 ) )
				linesItem.LinesBatch.Add( lineModel.GetLine( line.LineIndex - 1 ) );

			linesData.Add( linesItem );

			var startWildActions = new List<AbstractIntervalAction>();
			var stopWildActions = new List<AbstractIntervalAction>();
			var wildReels = new List<int>();

			for( var reel = 0; reel < viewReels.Count; reel++ )
			{
				var reelIcons = viewReels[reel];
				foreach( var wildIcon in WildIcons )
				{
					var row = reelIcons.IndexOf( wildIcon );
					// ContainsReel does not depend on row, so either every wild on this reel is
					// recorded or none is.
					while( row != -1 && ContainsReel( winLines, reel ) )
					{
						var iconIndex = WildEnumerator.GetIconIndex( wildIcon, reel, row, viewReels );
						var position = WildEnumerator.GetIconPosition( wildIcon, reel, row, viewReels );

						// Example: with three visible rows and WildSize 3, the whole reel is
						// turned into the wild icon.
						if( WildEnumerator.WildSize == reelIcons.Count )
						{
							for( var i = 0; i < reelIcons.Count; i++ )
								reelIcons[i] = wildIcon;
						}

						// A reel is added once per wild found, so wildReels can list a reel more
						// than once.
						wildReels.Add( reel );

						// activatorParameters is declared inside the loop, so each closure below
						// captures its own wild's parameters.
						var activatorParameters = new ReelActivatorParameters( reel, position, iconIndex, row );
						startWildActions.Add( new FuncAction( () => wildActivator.Start( activatorParameters ), true ) );
						// Each start and its delay join the same parallel list as every other
						// wild's, not a sequence per wild.
						startWildActions.Add( ReelsEngine.BaseGame.ActionPlans.Delay( wildActivator.AnimationDuration( activatorParameters ) ) );
						stopWildActions.Add( new FuncAction( () => wildActivator.Stop( activatorParameters ), true ) );

						linesItem.IconsBatch.Add( new IconIndex( reel, position, iconIndex, true ) );

						// Searching resumes after the wild's block: position 0 with WildSize 3 on
						// three rows gives 3, which ends the loop.
						var nextPosition = position + WildEnumerator.WildSize;
						row = nextPosition < reelIcons.Count ? reelIcons.IndexOf( wildIcon, nextPosition ) : -1;
					}
				}
			}

			// Runs after the overwrite above, so a reel filled with the wild counts as wild on
			// every row here.
			foreach( var line in winLines )
			{
				if( line.LineIndex == 0 )
					continue;

				var excluded = false;
				foreach( var wildIcon in WildIcons )
				{
					foreach( var index in line.IconsIndexes )
					{
						// Icon indexes are flat and row-major: with five reels, index 7 is reel 2,
						// row 1.
						var reel = index % reelCount;
						var row = index / reelCount;
						// The excluded flag keeps this to one item per line, tagged with the first
						// icon in WildIcons order that matches.
						if( viewReels[reel][row] == wildIcon && !excluded )
						{
							linesData.Add( MakeExcludedLineDataItem( line, viewReels, wildIcon ) );
							excluded = true;
						}
					}
				}

				// Lines without any wild still get an item, tagged with -1.
				if( !excluded )
					linesData.Add( MakeExcludedLineDataItem( line, viewReels, -1 ) );
			}

			// linesData holds the shared item first, then one item per non-zero win line, and each
			// item gets the whole wildReels list.
			foreach( var item in linesData )
				item.Wilds.AddRange( wildReels );

			// Three phases in order: wild starts, then the repeated line animation beside the line
			// sound, then wild stops.
			return new SequenceAction( new List<AbstractIntervalAction>
										{
											new ParallelAction( startWildActions ),
											new ParallelAction( new RepeatAction( BloodyWinsActionPlans.Line.StartLineAnimations( engine
																										  , lineRenderer
																										  , linesData
																										  , animationName
																										  , config.BlinkDuration
																										  , config.BlinkIterations
																										  , WildIcons
																										  , WildEnumerator
																										  , viewReels
																										  , wildActivator ) ),
																BloodyWinsActionPlans.Sounds.StartLineSound( engine,
																					   linesData,
																					   animationName,
																					   config.BlinkDuration,
																					   config.BlinkIterations,
																					   sounds,
																					   WildIcons,
																					   WildEnumerator,
																					   viewReels,
																					   wildActivator ) ),
											new ParallelAction( stopWildActions )
										} );
		}

		/// <summary>
		/// True when any win line, including those with LineIndex 0, has an icon on this reel,
		/// mapping indexes to reels by idx % reelCount.
		/// </summary>
		private bool ContainsReel( IEnumerable<Line> winLines, int reel )
		{
			return winLines.Any( line => line.IconsIndexes
										  .Select( idx => idx % reelCount )
										  .Any( reelIndex => reelIndex == reel ) );
		}
	}
}
