/*
 * Runs the panel that hosts the bonus rounds. It shows the running total win, adds the current
 * round's scene as a child, and sets the panel text and tale icon to states built from that
 * round's index. Scene objects are cached in OnInitialize, and Init then sets the total to zero.
 * Every round method looks up the round's runtime type in _roundIndexes, so a type missing from
 * that table makes the lookup throw KeyNotFoundException. The public icon methods read
 * _currentRound, so a round must be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using Evtero.SceneV2;

namespace BRITEVEX.Machines.MiniGames.MiniGame269.Rounds
{
    internal class TopPanel : SceneBase
    {
        /// <summary>
        /// The round whose scene is currently a child of this panel; SetCurrentRound replaces it,
        /// but RemoveOldRound does not clear it.
        /// </summary>
        private ITaleRound _currentRound;
        private TextSceneObject[] _totalWin;
        private SceneObject _panelText;
        private SceneObject _taleIcon;
        private SceneObject _transition;
        private SceneObject _particles;

        protected override string ScenePath
        {
            get { return "bonus/panel/scene.object"; }
        }

        public SceneObject Particles
        {
            get { return _particles; }
        }

        public void ResetParticles()
        {
            // Resets only the first ParticleSceneObject found under "party"; First throws if there
            // is none.
            _particles.FindByType< ParticleSceneObject >().First().Reset();
        }

        protected override void  OnInitialize()
        {
            _totalWin = Scene.AllById< TextSceneObject >( string.Format( "totalwin{0}", string.Empty ) ).ToArray();
            _panelText = Scene.ById( "txt_panel" );
            _taleIcon = Scene.ById( "frame" );
            _transition = Scene.ById( "transition" );
            _particles = Scene.ById< SceneObject >( "party" );
        }

        protected override void Init()
        {
            SetTotalWin( 0 );
        }

        public void SetTotalWin( long totalWin )
        {
            // Every "totalwin" text object gets the same value, so all copies stay in step.
            foreach( var totalWinText in _totalWin )
            {
                totalWinText.ChangeText( totalWin );
            }
        }

        private void SetPanelText( int roundIndex )
        {
            _panelText.ToState( string.Format( "round_{0}", roundIndex ) );
        }

        private void SetTaleIcon( int roundIndex )
        {
            _taleIcon.ToState( string.Format( "round_{0}", roundIndex ) );
        }

        public Task SetWinTaleIconAsync()
        {
            // For example, with a CarriageRound current the index is 4, so the icon goes to
            // "round_anim_4" and the returned task completes when that state change does.
            return SetWinTaleIconAsync( _roundIndexes[ _currentRound.GetType() ] );
        }

        private Task SetWinTaleIconAsync( int roundIndex )
        {
            return _taleIcon.ToStateAsync( string.Format( "round_anim_{0}", roundIndex ) );
        }

        public void SetLoseTaleIcon()
        {
            SetLoseTaleIcon( _roundIndexes[ _currentRound.GetType() ] );
        }

        private void SetLoseTaleIcon( int roundIndex )
        {
            _taleIcon.ToState( string.Format( "round_lose_{0}", roundIndex ) );
        }

        internal void SetRound( ITaleRound nextRound )
        {
            // try to remove old round
            RemoveOldRound();

            nextRound.Scene.DrawOrder = -1;

            // setting new round
            SetCurrentRound( nextRound );
        }

        internal void SetCurrentRound( ITaleRound nextRound )
        {
            // A null round only clears _currentRound; no scene is added and the panel states stay
            // as they were.
            if( nextRound != null )
            {
                var roundIndex = _roundIndexes[ nextRound.GetType() ];
                SetPanelText( roundIndex );
                SetTaleIcon( roundIndex );

                // This back-reference is set before the scene is attached, and RemoveOldRound
                // clears it again.
                nextRound.TopPanel = this;
                Scene.AddChild( nextRound.Scene );
            }
            _currentRound = nextRound;
        }

        internal void RemoveOldRound()
        {
            if( _currentRound != null )
            {
                Scene.RemoveChild( _currentRound.Scene );
                _currentRound.TopPanel = null;
            }
        }

        public async Task HoleOut()
        {
            await _transition.ToStateAsync( "anim_out" );
        }

        public async Task HoleIn()
        {
            await _transition.ToStateAsync( "anim" );
        }

        /// <summary>
        /// Indices 0 to 5 in round order; each becomes the suffix of the "round_", "round_anim_"
        /// and "round_lose_" state names built above.
        /// </summary>
        private readonly Dictionary< Type, int > _roundIndexes = new Dictionary< Type, int >
                                                                 {
                                                                     { typeof( BooksRound ), 0 },
                                                                     { typeof( WolfRound ), 1 },
                                                                     { typeof( WitchRound ), 2 },
                                                                     { typeof( PrinceRound ), 3 },
                                                                     { typeof( CarriageRound ), 4 },
                                                                     { typeof( PrincessRound ), 5 }
                                                                 };
    }
}
