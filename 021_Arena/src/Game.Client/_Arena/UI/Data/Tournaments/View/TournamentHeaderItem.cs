/*
 * Shows the header row of a tournament list and switches its layout between the player's own
 * tournament and the general list. SetData reads only the model's My flag and posts named events
 * to the state machines of two child objects. InitializeComponents finds those children and four
 * text fields by id in the loaded scene.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;

namespace BRITEVEX.Arena.Arena.Tournamania.UI.Tournaments.View
{
    [SceneResource("Tournamania/sceneFilterPanel@.object", ScreenConstructor.FromDefaultFactory)]
    public class TournamentHeaderItem : ScrollSceneItem, IDataView<TournamentHeader>
    {
        public TournamentHeaderItem(SceneObject sceneObject)
            : base(sceneObject)
        {
            foreach (SceneObject so in WrappedDetachedSceneObjects)
            {
                // Each wrapped detached scene object has its draw order raised by 1000, which
                // moves it relative to objects left at their own order.
                so.DrawOrder += 1000;
            }
        }

        /// <summary>
        /// The tag argument is not read, so only model.My decides the result. My true posts
        /// ShowMyTournament and ShowPlace; My false posts ShowTournaments and ShowPlayers.
        /// </summary>
        public void SetData(TournamentHeader model, int tag)
        {
            if (model.My)
            {
                TournamentType_ShowMyTournament();
                PlayersOrPlace_ShowPlace();
            }
            else
            {
                TournamentType_ShowTournaments();
                PlayersOrPlace_ShowPlayers();
            }
        }

        public void TournamentType_ShowTournaments()
        {
            _tournamentType.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTournaments"));
        }

        public void TournamentType_ShowMyTournament()
        {
            _tournamentType.StateMachine.PostEvent(new ParamEvent<FastString>("ShowMyTournament"));
        }

        public void PlayersOrPlace_ShowPlace()
        {
            _playersOrPlace.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlace"));
        }

        public void PlayersOrPlace_ShowPlayers()
        {
            _playersOrPlace.StateMachine.PostEvent(new ParamEvent<FastString>("ShowPlayers"));
        }

        protected override void InitializeComponents()
        {
            _tournamentType = _sceneObject.FindById<SceneObject>(FastString.Make("TournamentType"));
            _playersOrPlace = _sceneObject.FindById<SceneObject>(FastString.Make("PlayersOrPlace"));
            _timeTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("TimeTxt"));
            _prizeTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("PrizeTxt"));
            // TournamentTypeTxt and DataTxt are looked up inside the two children rather than the
            // root, so those children must be found first.
            _tournamentTypeTxt = _tournamentType.FindById<TextSceneObject>(FastString.Make("TournamentTypeTxt"));
            _dataTxt = _playersOrPlace.FindById<TextSceneObject>(FastString.Make("DataTxt"));
            base.InitializeComponents();
        }

        protected SceneObject _tournamentType;

        protected SceneObject _playersOrPlace;

        protected TextSceneObject _timeTxt;

        protected TextSceneObject _prizeTxt;

        protected TextSceneObject _tournamentTypeTxt;

        protected TextSceneObject _dataTxt;
    }
}
