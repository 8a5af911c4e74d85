/*
 * Shows one tournament player as a nameplate that switches between a small and a big layout by
 * posting named events to scene state machines. SetData fills the texts, the avatar and the rank
 * badges from a ContestUserInfoModel. It picks the small or big badge set from the current open
 * flag, and plays a flip animation when a different player arrives while the panel is open. A
 * touch on the player-modes object toggles Open and Close, which move the single web avatar
 * between two slots, resize it, shift draw order and start or stop an auto-close timer.
 * InitializeComponents looks up the scene children once, and every method shares them.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Input;
using Evtero.Scene;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Tournamania.Model;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.Tournamania.View
{
    [SceneResource("IngameTournamania/scenePlayer@.object")]
    public class TournamaniaPlayerIcon : UIControl
    {
        private readonly GameSession _gameSession;
        /// <summary>
        /// One avatar object serves both layouts: Open and Close re-parent it between the two
        /// UserAva slots instead of keeping two images.
        /// </summary>
        private readonly WebImageSceneObject _webImageControl;
        /// <summary>
        /// Open flag: the badge set, the nameplate color, the state event name and the avatar size
        /// all follow it.
        /// </summary>
        private bool _isOpen;
        /// <summary>
        /// Last player passed to SetData. Open and UpdateIconColor redraw from it without new data,
        /// and SetData compares against it to decide whether to flip.
        /// </summary>
        private ContestUserInfoModel _player;

        /// <summary>
        /// Starts as an empty delegate so _iconOpened() can be called with no null check.
        /// </summary>
        private Action _iconOpened = () => { };
        public event Action Opened
        {
            add { _iconOpened += value; }
            remove { _iconOpened -= value; }
        }

        /// <summary>
        /// Avatar size in the small slot, taken before any resize so UpdateAvaSize can restore it
        /// on Close.
        /// </summary>
        private readonly Size _defaultIconSize;
        private readonly GameTimer _iconDisplayTimer;
        private readonly SocialNetworkSettings _settings;

        /// <summary>
        /// Reads _nameplateUserAva, so the scene fields must already be found when this body runs.
        /// The avatar starts in the small slot to match the closed state.
        /// </summary>
        public TournamaniaPlayerIcon(SceneObject rootSceneObject, WebImageLoader webImageLoader, GameSession gameSession, SocialNetworkSettings settings)
            : base(rootSceneObject)
        {
            _gameSession = gameSession;
            _settings = settings;

            _webImageControl = new WebImageSceneObject(Game, webImageLoader);
            _nameplateUserAva.AddChild(_webImageControl);
            _defaultIconSize = _nameplateUserAva.Model.Size;

            _playerModes.TouchUp += RootSceneObjectOnTouchUp;
            // Elapsed calls Close, so an opened icon closes itself after this interval. The timer
            // is stopped at once so it only runs between Open and Close.
            _iconDisplayTimer = new GameTimer(10000);
            _iconDisplayTimer.Stop();
            _iconDisplayTimer.Elapsed += Close;

            // With no player yet, the icon begins hidden.
            SetData(null, false);
        }

        /// <summary>
        /// A touch on the player-modes object toggles the two layouts.
        /// </summary>
        private void RootSceneObjectOnTouchUp(SceneObject sceneObject, Touch arg2, Touch arg3)
        {
            if (_isOpen)
            {
                Close();
                return;
            }
            Open();
        }

        /// <summary>
        /// Reverses Open step by step. The early return stops DrawOrder from dropping by 1000 twice
        /// and stops the avatar being removed from a slot that does not hold it.
        /// </summary>
        public void Close()
        {
            if (!_isOpen)
            {
                return;
            }

            _isOpen = false;
            // Undoes the lift applied in Open.
            DrawOrder -= 1000;

            _nameplateBigUserAva.RemoveChild(_webImageControl);
            _nameplateUserAva.AddChild(_webImageControl);
            UpdateIconColor();
            // Runs after re-parenting, so the avatar takes back the size saved at construction.
            UpdateAvaSize();

            _playerModes.PostStateMachineEvent(GetStateName(_isOpen));

            // A touch-driven close also cancels the pending auto-close interval.
            _iconDisplayTimer.Stop();
        }

        /// <summary>
        /// Mirror of Close. The guard makes a repeated call do nothing, so the draw-order lift is
        /// applied only once.
        /// </summary>
        public void Open()
        {
            if (_isOpen)
            {
                return;
            }

            _isOpen = true;
            // Lifts the icon above its neighbours while big; for example, a draw order of 5
            // becomes 1005.
            DrawOrder += 1000;

            _nameplateUserAva.RemoveChild(_webImageControl);
            _nameplateBigUserAva.AddChild(_webImageControl);
            UpdateIconColor();
            // Redraws the big badges from the stored player. With no points argument, it copies
            // the score text already shown in the small layout.
            ShowMaximizedIcon(_player);

            _playerModes.PostStateMachineEvent(GetStateName(_isOpen));
            // Handlers run after the state event is posted but before the avatar is resized.
            _iconOpened();
            UpdateAvaSize();

            // Starts the auto-close interval each time the icon opens.
            _iconDisplayTimer.Start();
        }

        /// <summary>
        /// Builds state event names from the open flag and the flip phase: (true, Normal) gives
        /// ShowBig, (false, FlipStart) gives ShowSmallStartFlip, and (true, FlipFinish) gives
        /// ShowBigFinishFlip.
        /// </summary>
        private static string GetStateName(bool isOpen, PlayerIconState flip = PlayerIconState.Normal)
        {
            var openStateName = isOpen ? "Big" : "Small";
            var flipStateName = flip == PlayerIconState.Normal ? string.Empty : (flip == PlayerIconState.FlipStart ? "StartFlip" : "FinishFlip");
            return "Show" + openStateName + flipStateName;
        }

        /// <summary>
        /// Passes through to the player-modes object, which also receives the toggle touches.
        /// </summary>
        public bool IsTouchable
        {
            get { return _playerModes.IsTouchable; }
            set { _playerModes.IsTouchable = value; }
        }

        /// <summary>
        /// async void, so callers cannot await the flip. A null player only hides the icon and
        /// leaves the previous _player in place. Otherwise it colors the plate, may play the start
        /// flip, swaps the contents, may play the finish flip, and then posts the plain state for
        /// the current layout.
        /// </summary>
        public async void SetData(ContestUserInfoModel player, bool isPanelOpened)
        {
            if (player != null)
            {
                Hidden = false;
                // The same player means the same SnId and Name as the previous _player; the first
                // call with a player always counts as a change.
                var isTheSamePlayer = (_player != null && _player.SnId == player.SnId && _player.Name == player.Name);
                // Stored before UpdateIconColor, which reads _player.
                _player = player;
                UpdateIconColor();
                // The start flip is awaited, so the old contents stay visible until it ends; only
                // then are the new name and avatar set.
                if (!isTheSamePlayer && isPanelOpened)
                {
                    await _playerModes.PostStateMachineEventAsync(GetStateName(_isOpen, PlayerIconState.FlipStart));
                }

                _nameTxt.Text = player.Name;
                // Standalone players show a bundled sprite sheet. Others clear the sheet and load
                // a URL chosen for the avatar object's current size.
                if (player.IsStandalone)
                {
                    _webImageControl.NormalSprite.SpriteFrameSheet = player.StandaloneAvatar;
                }
                else
                {
                    _webImageControl.SpriteFrameSheet = null;
                    _webImageControl.Url = player.GetAvatarForSize(_webImageControl.Model.Size);
                }

                if (player.IsMe)
                {
                    // The local player counts as not connected when logged in anonymously or
                    // playing standalone. The name then becomes the stored first name for an
                    // associated user, or the generic resource text.
                    if (_gameSession.LoginMode == LoginMode.Anonymous || player.IsStandalone)
                    {
                        NameplateBig_NotConnected();
                        _nameTxt.Text = _settings.IsAssociatedUser(_gameSession.Session.UserId) ? (string)_settings.FirstName : BRITEVEX.Shared.Resources.AppResources.Player_Me;
                        _playerConnectionTxt.Text = BRITEVEX.Shared.Resources.AppResources.Player_YouNotConnectedToFacebook;
                    }
                    else
                    {
                        NameplateBig_Connected();
                        _playerConnectionTxt.Text = BRITEVEX.Shared.Resources.AppResources.Player_YouConnectedToFacebook;
                    }
                }
                else if (player.IsStandalone)
                {
                    NameplateBig_NotConnected();
                    _playerConnectionTxt.Text = BRITEVEX.Shared.Resources.AppResources.Player_NotConnectedToFacebook;
                }
                else
                {
                    NameplateBig_Connected();
                    _playerConnectionTxt.Text = BRITEVEX.Shared.Resources.AppResources.Player_ConnectedToFacebook;
                }

                // Formatted once and handed to whichever badge method runs below.
                var points = player.Score.ToCommaSeparatedString();
                _wonValueTxt.Text = player.Prize.ToShortenedString();

                // Only the badge set of the current layout is refreshed; Open later copies the
                // small score text into the big plate.
                if (_isOpen)
                {
                    ShowMaximizedIcon(player, points);
                }
                else
                {
                    ShowMinimizedIcon(player, points);
                }
                if (!isTheSamePlayer && isPanelOpened)
                {
                    await _playerModes.PostStateMachineEventAsync(GetStateName(_isOpen, PlayerIconState.FlipFinish));
                }
                // The final plain state, for example ShowSmall, settles the layout after the
                // optional flip.
                _playerModes.PostStateMachineEvent(GetStateName(_isOpen));
            }
            else
            {
                Hidden = true;
            }
        }

        /// <summary>
        /// Ranks within the contest size print as they are, and larger ranks are capped: Rank 5
        /// with ContestMaxPlayers 100 gives "5", and Rank 150 gives "100+".
        /// </summary>
        private readonly Func<ContestUserInfoModel, string> _getRank = x => x.Rank <= x.ContestMaxPlayers ? x.Rank.ToCommaSeparatedString() : string.Concat(x.ContestMaxPlayers.ToCommaSeparatedString(), "+");

        /// <summary>
        /// Colors the nameplate of the current layout. The looser-group check comes before IsMe, so
        /// the local player in that group shows blue, not pink.
        /// </summary>
        private void UpdateIconColor()
        {
            if (_isOpen)
            {
                if (_player.IsPlayingContestInLooserGroup)
                {
                    NameplateBig_Blue();
                }
                else if (_player.IsMe)
                {
                    NameplateBig_Pink();
                }
                else
                {
                    NameplateBig_Gray();
                }
            }
            else
            {
                if (_player.IsPlayingContestInLooserGroup)
                {
                    Nameplate_Blue();
                }
                else if (_player.IsMe)
                {
                    Nameplate_Pink();
                }
                else
                {
                    Nameplate_Gray();
                }
            }
        }

        /// <summary>
        /// Ranks 1 to 3 get a medal; any other rank shows gold when in the prize list, else gray.
        /// Rank text is written only when HasRank, so otherwise it keeps its earlier value. Players
        /// who have not entered get the win-to-rank look.
        /// </summary>
        private void ShowMinimizedIcon(ContestUserInfoModel player, string points)
        {
            _nameplatePlayersValueTxt.Text = points;

            if (player.HasEnteredContest)
            {
                switch (player.Rank)
                {
                    case 1:
                        Nameplate_ShowMedal1();
                        break;

                    case 2:
                        Nameplate_ShowMedal2();
                        break;

                    case 3:
                        Nameplate_ShowMedal3();
                        break;

                    default:
                        if (player.IsInPrizeList)
                        {
                            Nameplate_ShowGold();
                        }
                        else
                        {
                            Nameplate_ShowGray();
                        }
                        break;
                }

                if (player.HasRank)
                {
                    _nameplateRankTxt.Text = _getRank(player);
                }
            }
            else
            {
                Nameplate_ShowWintoRank();
            }
        }

        /// <summary>
        /// Makes the same badge choice on the big nameplate. The rank text goes to both nameplates,
        /// so the small one already matches after Close.
        /// </summary>
        private void ShowMaximizedIcon(ContestUserInfoModel player, string points = null)
        {
            // Open passes no points, so the score text shown in the small layout is reused.
            _nameplateBigPlayersValueTxt.Text = points ?? _nameplatePlayersValueTxt.Text;

            if (player.HasEnteredContest)
            {
                switch (player.Rank)
                {
                    case 1:
                        NameplateBig_ShowMedal1();
                        break;

                    case 2:
                        NameplateBig_ShowMedal2();
                        break;

                    case 3:
                        NameplateBig_ShowMedal3();
                        break;

                    default:
                        if (_player.IsInPrizeList)
                        {
                            NameplateBig_ShowGold();
                        }
                        else
                        {
                            NameplateBig_ShowGray();
                        }
                        break;
                }

                if (player.HasRank)
                {
                    _nameplateRankTxt.Text = _nameplateBigRankTxt.Text = _getRank(player);
                }
            }
            else
            {
                NameplateBig_ShowWintoRank();
            }
        }

        /// <summary>
        /// Must run after the avatar is re-parented: open takes the big slot's size, and closed
        /// restores the size captured at construction.
        /// </summary>
        private void UpdateAvaSize()
        {
            _webImageControl.Model.Size = _isOpen ? _nameplateBigUserAva.Model.Size : _defaultIconSize;
        }

        #region Animation
        /// <summary>
        /// Each method below posts one named event to a child's state machine: _playerModes for the
        /// layout, _nameplate for the small plate and _nameplateBig for the big one.
        /// </summary>
        public void PlayerModes_ShowBig()
        {
            _playerModes.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBig"));
        }

        public void PlayerModes_ShowSmall()
        {
            _playerModes.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSmall"));
        }

        public void PlayerModes_ShowSmallFinishFlip()
        {
            _playerModes.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSmallFinishFlip"));
        }

        public void PlayerModes_ShowSmallStartFlip()
        {
            _playerModes.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSmallStartFlip"));
        }

        public void Nameplate_ShowWintoRank()
        {
            _nameplate.StateMachine.PostEvent(new ParamEvent<FastString>("ShowWintoRank"));
        }

        public void Nameplate_ShowGold()
        {
            _nameplate.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
        }

        public void Nameplate_ShowGray()
        {
            _nameplate.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGray"));
        }

        public void Nameplate_ShowMedal2()
        {
            _nameplate.StateMachine.PostEvent(new ParamEvent<FastString>("ShowMedal2"));
        }

        public void Nameplate_ShowMedal3()
        {
            _nameplate.StateMachine.PostEvent(new ParamEvent<FastString>("ShowMedal3"));
        }

        public void Nameplate_ShowMedal1()
        {
            _nameplate.StateMachine.PostEvent(new ParamEvent<FastString>("ShowMedal1"));
        }

        public void Nameplate_Pink()
        {
            _nameplate.StateMachine.PostEvent(new ParamEvent<FastString>("Pink"));
        }

        public void Nameplate_Gray()
        {
            _nameplate.StateMachine.PostEvent(new ParamEvent<FastString>("Gray"));
        }

        public void Nameplate_Blue()
        {
            _nameplate.StateMachine.PostEvent(new ParamEvent<FastString>("Blue"));
        }

        /// <summary>
        /// Connection states exist only on the big plate; SetData sets them whichever layout is
        /// showing.
        /// </summary>
        public void NameplateBig_NotConnected()
        {
            _nameplateBig.StateMachine.PostEvent(new ParamEvent<FastString>("NotConnected"));
        }

        public void NameplateBig_Connected()
        {
            _nameplateBig.StateMachine.PostEvent(new ParamEvent<FastString>("Connected"));
        }

        public void NameplateBig_ShowWintoRank()
        {
            _nameplateBig.StateMachine.PostEvent(new ParamEvent<FastString>("ShowWintoRank"));
        }

        public void NameplateBig_ShowGold()
        {
            _nameplateBig.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGold"));
        }

        public void NameplateBig_ShowGray()
        {
            _nameplateBig.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGray"));
        }

        public void NameplateBig_ShowMedal2()
        {
            _nameplateBig.StateMachine.PostEvent(new ParamEvent<FastString>("ShowMedal2"));
        }

        public void NameplateBig_ShowMedal3()
        {
            _nameplateBig.StateMachine.PostEvent(new ParamEvent<FastString>("ShowMedal3"));
        }

        public void NameplateBig_ShowMedal1()
        {
            _nameplateBig.StateMachine.PostEvent(new ParamEvent<FastString>("ShowMedal1"));
        }

        public void NameplateBig_Pink()
        {
            _nameplateBig.StateMachine.PostEvent(new ParamEvent<FastString>("Pink"));
        }
        public void NameplateBig_Gray()
        {
            _nameplateBig.StateMachine.PostEvent(new ParamEvent<FastString>("Gray"));
        }

        public void NameplateBig_Blue()
        {
            _nameplateBig.StateMachine.PostEvent(new ParamEvent<FastString>("Blue"));
        }

        #endregion

        /// <summary>
        /// Scene children found by id in InitializeComponents. The two plates share child ids such
        /// as RankTxt and UserAva, told apart by which parent is searched.
        /// </summary>
        protected SceneObject _playerModes;
        protected SceneObject _nameplate;
        protected SceneObject _nameplateBig;
        protected TTFSceneObject _nameTxt;
        protected MultilineTextSceneObject _playerConnectionTxt;
        protected TextSceneObject _wonTxt;
        protected TextSceneObject _wonValueTxt;
        protected MultilineTextSceneObject _nameplateRankTxt;
        protected MultilineTextSceneObject _nameplateBigRankTxt;
        protected MultilineTextSceneObject _nameplateRankTxtMultiline;
        protected MultilineTextSceneObject _nameplateBigRankTxtMultiline;
        protected TextSceneObject _nameplatePlayersTxt;
        protected TextSceneObject _nameplateBigPlayersTxt;
        protected TextSceneObject _nameplatePlayersValueTxt;
        protected TextSceneObject _nameplateBigPlayersValueTxt;
        protected SceneObject _nameplateUserAva;
        protected SceneObject _nameplateBigUserAva;

        /// <summary>
        /// Searches under _playerModes and its two plates, so _playerModes and then the plates must
        /// be found first. The base initializer runs after all fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _playerModes = _sceneObject.FindById<SceneObject>("PlayerModes");
            _nameplate = _playerModes.FindById<SceneObject>("nameplate");
            _nameplateBig = _playerModes.FindById<SceneObject>("nameplateBig");
            _nameTxt = _nameplateBig.FindById<TTFSceneObject>("NameTxt");
            _playerConnectionTxt = _nameplateBig.FindById<MultilineTextSceneObject>("PlayerConnectionTxt");
            _wonTxt = _nameplateBig.FindById<TextSceneObject>("WonTxt");
            _wonValueTxt = _nameplateBig.FindById<TextSceneObject>("WonValueTxt");
            _nameplateRankTxt = _nameplate.FindById<MultilineTextSceneObject>("RankTxt");
            _nameplateBigRankTxt = _nameplateBig.FindById<MultilineTextSceneObject>("RankTxt");
            _nameplateRankTxtMultiline = _nameplate.FindById<MultilineTextSceneObject>("RankTxtMultiline");
            _nameplateBigRankTxtMultiline = _nameplateBig.FindById<MultilineTextSceneObject>("RankTxtMultiline");
            _nameplatePlayersTxt = _nameplate.FindById<TextSceneObject>("PlayersTxt");
            _nameplateBigPlayersTxt = _nameplateBig.FindById<TextSceneObject>("PlayersTxt");
            _nameplatePlayersValueTxt = _nameplate.FindById<TextSceneObject>("PlayersValueTxt");
            _nameplateBigPlayersValueTxt = _nameplateBig.FindById<TextSceneObject>("PlayersValueTxt");
            _nameplateUserAva = _nameplate.FindById<SceneObject>("UserAva");
            _nameplateBigUserAva = _nameplateBig.FindById<SceneObject>("UserAva");
            base.InitializeComponents();
        }
    }
}
