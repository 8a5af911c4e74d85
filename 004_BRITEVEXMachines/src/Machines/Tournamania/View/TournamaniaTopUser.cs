/*
 * Shows one leaderboard entry with name, score, prize, avatar and a medal for the top three ranks.
 * The constructor attaches a web avatar to the UserAva child found in InitializeComponents.
 * SetData then fills everything from a ContestUserInfoModel and posts medal events to the Medal
 * child's state machine.
 */
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using BRITEVEX.Shared.Tournamania.Model;

namespace BRITEVEX.Machines.Tournamania.View
{
    [SceneResource("IngameTournamania/sceneTopUser@.object")]
    public class TournamaniaTopUser : UIControl
    {
        /// <summary>
        /// Created once in the constructor and kept as a child of _userAva for every later SetData.
        /// </summary>
        private WebImageSceneObject _userWebAvatar;

        public TournamaniaTopUser(SceneObject rootSceneObject, WebImageLoader webImageLoader)
            : base(rootSceneObject)
        {
            _userWebAvatar = new WebImageSceneObject(Game, webImageLoader);
            _userAva.AddChild(_userWebAvatar);
        }

        /// <summary>
        /// SetTrimmedText fits the name to its text object. Standalone users get their bundled
        /// sprite sheet, and others get a URL for the avatar's current size.
        /// </summary>
        public void SetData(ContestUserInfoModel user)
        {
            _nameTxt.SetTrimmedText(user.Name);
            _scoreValueTxt.Text = user.Score.ToCommaSeparatedString();
            _prizeValueTxt.Text = user.Prize.ToShortenedString();

            if (user.IsStandalone)
            {
                _userWebAvatar.NormalSprite.SpriteFrameSheet = user.StandaloneAvatar;
            }
            else
            {
                _userWebAvatar.Url = user.GetAvatarForSize(_userWebAvatar.Model.Size);
            }

            // Only ranks 1 to 3 post a medal event; other ranks post nothing, so the medal keeps
            // whatever state it had before.
            switch (user.Rank)
            {
                case 1:
                    Medal_ShowFirst();
                    break;
                case 2:
                    Medal_ShowSecond();
                    break;
                case 3:
                    Medal_ShowThird();
                    break;
            }
        }

        #region Animation
        /// <summary>
        /// Each helper posts one named event to the _medal state machine.
        /// </summary>
        public void Medal_ShowSecond()
        {
            _medal.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSecond"));
        }

        public void Medal_ShowFirst()
        {
            _medal.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFirst"));
        }

        public void Medal_ShowThird()
        {
            _medal.StateMachine.PostEvent(new ParamEvent<FastString>("ShowThird"));
        }

        #endregion

        protected TTFSceneObject _nameTxt;

        protected TextSceneObject _prizeValueTxt;

        protected TextSceneObject _scoreValueTxt;

        protected TextSceneObject _prizeLabelTxt;

        protected TextSceneObject _scoreLabelTxt;

        protected SceneObject _userAva;

        protected SceneObject _medal;

        /// <summary>
        /// Finds each field by id directly under the root scene object, then calls the base
        /// initializer.
        /// </summary>
        protected override void InitializeComponents()
        {
            _nameTxt = _sceneObject.FindById<TTFSceneObject>("NameTxt");
            _prizeValueTxt = _sceneObject.FindById<TextSceneObject>("PrizeValueTxt");
            _scoreValueTxt = _sceneObject.FindById<TextSceneObject>("ScoreValueTxt");
            _prizeLabelTxt = _sceneObject.FindById<TextSceneObject>("PrizeLabelTxt");
            _scoreLabelTxt = _sceneObject.FindById<TextSceneObject>("ScoreLabelTxt");
            _userAva = _sceneObject.FindById<SceneObject>("UserAva");
            _medal = _sceneObject.FindById<SceneObject>("Medal");
            base.InitializeComponents();
        }
    }
}
