/*
 * Runs the progress panel animation for this game. For each treasure icon, the icon plays its reel
 * animation and a point object then flies from that icon to the slider with a butterfly sound.
 * Entities animated in the current run are collected so that SkipProgressBarAnimation can stop
 * them, jump the bar to its final value, silence both sounds and shine the slider. The bottom
 * panel's disable and enable sequences are extended to raise start and stop events around the
 * progress animation. The prize text is formatted with two decimals in invariant culture.
 */
using System.Collections.Generic;
using System.Globalization;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using Evtero.Ext;
using Evtero.Scene;
using SYDENOR.Common.Screen;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;

namespace BRITEVEX.Machines.Slots.Games.Game326
{
	internal class PagodaBeautiesProgressPanelComponent : ProgressPanelComponent
	{
		/// <summary>
		/// Entities whose reel animation was queued during the latest along-animation build. The
		/// list is cleared at the start of each build and read by SkipProgressBarAnimation.
		/// </summary>
		private readonly List<Entity> _lastAnimationEntities;
		private BaseSoundSceneObject _butterflySound;
		private BaseSoundSceneObject _iconSound;

		#region Events
		/// <summary>
		/// Both events start with empty delegates, so the actions can invoke them without a null
		/// check even when nothing is subscribed.
		/// </summary>
		public event System.Action StartProgressBarAnimation = () => { };
		public event System.Action StopProgressBarAnimation = () => { };
		#endregion

		#region Constructors
		/// <summary>
		/// The constants use icon index 3 and icon size 1. The same icon index selects the icon
		/// sound in OnInitialize.
		/// </summary>
		public PagodaBeautiesProgressPanelComponent(MachinesEventAggregator eventAggregator, ProgressPaneldBalanceComponent balanceComponent, ScreenController screenController)
			: base(eventAggregator, balanceComponent, new PagodaBeautiesProgressPanelConstants(3, 1), screenController)
		{
			_lastAnimationEntities = new List<Entity>();
		}
		#endregion

		#region Methods
		protected override void OnInitialize()
		{
			base.OnInitialize();
			// Takes the first BaseSoundSceneObject found under the "butterfly_sound" node.
			_butterflySound = GameEnvironment.Sounds.FindById<SceneObject>(new FastString("butterfly_sound")).FindByType<BaseSoundSceneObject>()[0];
			_iconSound = GameEnvironment.IconModel.GetIconSound( ProgressPanelConstants.IconIndex );
		}

		/// <summary>
		/// The panel counts as wide when the screen ratio is below 5:3 (about 1.67). For example,
		/// 4:3 (1.33) gives true and 16:9 (1.78) gives false.
		/// </summary>
		protected override bool IsPanelWide { get { return _screenController.ScreenRatio.Ratio < AspectRatio.Aspect5X3.Ratio; } }
		protected override void SetSizePanel()
		{
			// Panel 0 is always chosen here, without consulting IsPanelWide, and AdjustPanel then
			// fits it.
			_activePanel = 0;
			AdjustPanel();
		}

		#region Along animation

		protected override AbstractIntervalAction BuildAlongTreasureAnimation( List<List<int>> reels )
		{
			// The list is cleared before the base builds the sequence, so it holds only entities
			// added by BuildTreasureParallelAnimation during this build.
			_lastAnimationEntities.Clear();
			return base.BuildAlongTreasureAnimation( reels );
		}

		protected override SequenceAction BuildTreasureParallelAnimation( Entity animationEntity, Vector2D position, int treasureIndex )
		{
			// The entity is recorded when the sequence is built, not when it runs, so a skip also
			// stops animations whose steps have not started yet.
			_lastAnimationEntities.Add( animationEntity );
			// The steps run in this order: turn the point toward the slider, start the icon
			// animation, hold for _treasureIconDuration, hide the point, move it onto the icon,
			// switch it to its fly state, play the butterfly sound, then move it linearly to the
			// slider over this treasure's fly duration.
			return new SequenceAction
			( 
				new FuncAction(() => _pointsFly[ treasureIndex ].Rotate( position, Slider.Model.WorldPosition ), true),
				new FuncAction(() => GameEnvironment.ReelEngine.StartAnimation( animationEntity, new FastString( string.Empty ) ), true),
				new EmptyAction() { Duration = _treasureIconDuration },
				new FuncAction( () => _pointsFly[ treasureIndex ].PostStateMachineEvent( _panelConstants.PointInvisibleAnimation ), true),
				new FuncAction( () => _pointsFly[ treasureIndex ].Model.Position = position, true ),
				new FuncAction( () => _pointsFly[ treasureIndex ].PostStateMachineEvent( _panelConstants.PointFlyAnimation ), true ),
				new FuncAction( () => _butterflySound.Play(), true ),
				new MoveToObject( _pointsFly[ treasureIndex ], Slider ).WithInterpolateFunction( Vector2D.LinearInterpolation ).WithDuration( _pointFlyDuration[ treasureIndex ] )
			);
		}

		/// <summary>
		/// The bar is set straight to the final _points value before the running sequence is ended.
		/// Then both sounds and every recorded icon animation are stopped, and the slider gets its
		/// shine event.
		/// </summary>
		public void SkipProgressBarAnimation()
		{
			SetProgressValue( _points );
			_progressBarAnimation.End();
			_butterflySound.Stop();
			_iconSound.Stop();
			foreach ( Entity entity in _lastAnimationEntities )
				GameEnvironment.ReelEngine.StopAnimation( entity, new FastString( string.Empty ) );
			Slider.PostStateMachineEvent( _panelConstants.SliderShineAnimation );
		}
		#endregion

		protected override void DisableBottomPanel( List<AbstractIntervalAction> actions )
		{
			base.DisableBottomPanel( actions );
			// This action is appended after the base actions, so the start event fires once the
			// panel has been disabled.
			actions.Add( new FuncAction( () => StartProgressBarAnimation(), true ) );
		}

		protected override void EnableBottomPanel( List<AbstractIntervalAction> actions )
		{
			// This action is inserted before the base actions, so the stop event fires before the
			// panel is re-enabled.
			actions.Add( new FuncAction( () => StopProgressBarAnimation(), true ) );
			base.EnableBottomPanel( actions );
		}

		protected override void SetPrizeText( double value )
		{
			// Every total-win text gets the same string. For example, 1234.5 becomes "1,234.50"
			// whatever the device culture is.
			foreach ( TextSceneObject textSceneObject in _totalWinText )
				textSceneObject.Text = value.ToString("N2", CultureInfo.InvariantCulture);
		} 
		#endregion
	}
}
