/*
 * Keeps the bonus HUD that lasts across rounds. It shows five player rows, the user's total win,
 * the round progress, a lane tooltip and sounds. Each Init redraws the rows from a ranked player
 * array. Init also compares the user's index with the previous call and blinks the user's row when
 * it moves toward index 0. SetRound replaces the hosted round scene, so only one round is attached
 * at a time.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Patterns;
using NewMinigameEngine.Reels.Rotation;
using NewMinigameEngine.Selections;
using SYDENOR.Common.Network;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI.Controls;
using BRITEVEX.Machines.MiniGames.MiniGame37.Reels;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.MiniGames.MiniGame37.Rounds
{
    internal class Panel : SceneBase
    {
        /// <summary>
        /// Init reads players[0] to players[4], so the array passed in needs at least five entries.
        /// </summary>
        private const int PlayersCount = 5;

        private readonly PlayersProvider _provider;

        private PlayerView[] _playerViews;
        private PlayerDto[] _players;
        private SceneObject _totalWin;
        private SceneObject _round;
        private SceneObject _progressPanel;
        private SceneObject _tooltip;
        private SceneObject _bgSound;
        private SceneObject _placeIncreasedSound;
        private SceneObject _finishReachedSound;

        /// <summary>
        /// Set only on the first Init. Later calls find this same object again with Array.IndexOf,
        /// which uses PlayerDto equality.
        /// </summary>
        private PlayerDto _user;
        /// <summary>
        /// Zero-based index of the user in the latest player array. A lower value means a better
        /// place.
        /// </summary>
        private int _userPlace;

        protected override string ScenePath { get { return "bonus/panel/scene.object"; } }

        internal Panel(PlayersProvider provider)
        {
            _provider = provider;
        }

        protected override void OnInitialize()
        {
            _playerViews = new PlayerView[PlayersCount];
            for (int i = 0; i < PlayersCount; i++)
            {
                _playerViews[i] = new PlayerView(
                    Scene.BFSearch<SceneObject>(string.Format("player_{0}", i)),
                    Scene.BFSearch<SceneObject>(string.Format("place_{0}", i)),
                    Scene.BFSearch<SceneObject>(string.Format("text_{0}", i)),
                    Scene.BFSearch<SceneObject>(string.Format("placeholder_{0}", i))
                    );
            }
            _totalWin = Scene.BFSearch<SceneObject>("total_win_text");
            _progressPanel = Scene.BFSearch<SceneObject>("panel");
            _tooltip = Scene.BFSearch<SceneObject>("pick_lane");
            _bgSound = Scene.BFSearch<SceneObject>("bg_sound");
            _placeIncreasedSound = Scene.BFSearch<SceneObject>("yeah_sound");
            _finishReachedSound = Scene.BFSearch<SceneObject>("win_sound");
        }

        internal void Init(PlayerDto[] players)
        {
            SetUser(players);
            // The total shows the user's own points. First throws if the UserId is not in the
            // array.
            _totalWin.ChangeText(players.First(p => p.Id == _provider.UserId).Points);
            // This copies the array, so reordering the caller's array later does not affect
            // _players. The PlayerDto objects themselves are shared.
            _players = players.ToArray();
            for (int i = 0; i < PlayersCount; i++)
            {
                // The place passed is i+1, so the array order is taken as the ranking.
                _playerViews[i].SetPlayer(_players[i], _provider.UserAvatarUriDelegate, _provider.WebImageLoader, i + 1);
            }
            BlinkIfUserPlaceIncreased();
        }

        private void SetUser(PlayerDto[] players)
        {
            // Later calls return early, so the starting index stays the one from the first Init
            // until BlinkIfUserPlaceIncreased updates it.
            if(_user != null) return;
            _user = players.First(p => p.Id == _provider.UserId);
            _userPlace = Array.IndexOf(players, _user);
        }

        private void BlinkIfUserPlaceIncreased()
        {
            var newUserPlace = Array.IndexOf(_players, _user);
            // For example, moving from index 3 to index 1 gives 1 < 3, so the row is highlighted.
            // On the first Init both indexes are equal, so nothing blinks.
            var increased = newUserPlace < _userPlace;
            _userPlace = newUserPlace;
            if(increased)
            {
                HighlightUser();
            }
        }


        internal void SetRound(SceneObject nextRound, int id)
        {
            // The previous round is removed and disposed before the new one is added.
            if(_round != null)
            {
                Scene.RemoveChild(_round, ComponentRemoveMode.Dispose);
                _round.Dispose();
            }
            Scene.AddChild(nextRound);
            nextRound.DrawOrder = -1;
            _round = nextRound;
            // An id of 3 sets the progress panel to "round_3".
            _progressPanel.ToState(string.Format("round_{0}", id));
        }

        internal void ShowTooltip()
        {
            _tooltip.ToState("show");
        }

        internal void HideTooltip()
        {
            _tooltip.ToState("default");
        }

        internal void HighlightUser()
        {
            // Nothing happens when the user has no points or sits at the last index, which is
            // index 4 with five players.
            if (_players[_userPlace].Points <= 0 || _userPlace >= _players.Length - 1) return;
            _playerViews[_userPlace].Blink();
            _placeIncreasedSound.ToState("play");
        }

        internal void PlayFlagsSound()
        {
            _finishReachedSound.ToState("play");
        }

        internal void BgSoundOn()
        {
            _bgSound.ToState("on");
        }

        internal void BgSoundOff()
        {
            _bgSound.ToState("off");
        }
    }

    /// <summary>
    /// Wraps one HUD row: the name, points, background color, the place marker shown on first
    /// points, and the avatar.
    /// </summary>
    internal class PlayerView
    {
        private readonly SceneObject _root;
        private readonly TTFSceneObject _nameText;
        private readonly SceneObject _position;
        private readonly SceneObject _background;
        private readonly SceneObject _avatarPlaceholder;
        /// <summary>
        /// Ensures the place marker appears only once. Its place number is set the first time
        /// points are above zero and is not updated by later calls.
        /// </summary>
        private bool _placeShown;

        internal PlayerView(SceneObject root, SceneObject position, SceneObject nameText, SceneObject placeholder)
        {
            _root = root;
            _nameText = nameText.BFSearch<TTFSceneObject>("name_text");
            var pointsText = root.BFSearch<TextSceneObject>("points_text");
            _position = position;
            _background = root.BFSearch<SceneObject>("person_bg");
            _avatarPlaceholder = placeholder;
        }

        internal void Blink()
        {
            _root.ToState("blink");
        }

        internal void SetPlayer(PlayerDto player, UserAvatarUriDelegate avatarUriDelegate,
            WebImageLoader webImageLoader, int place)
        {
            _nameText.Text = player.Name;
            _root.ChangeText("points_text", player.Points.ToCommaSeparatedString());
            // Rows with zero or negative points keep their current state and show no place marker.
            if (player.Points > 0)
            {
                _root.ToState("win");
                if(!_placeShown)
                {
                    _placeShown = true;
                    _position.ToState("appear");
                    _position.ById<SceneObject>("position_anim").ToState(string.Format("place_{0}", place));
                }
            }
            UpdateAvatar(player, avatarUriDelegate, webImageLoader);
            _background.ToState(string.Format("color_{0}", player.Color));
        }

        private void UpdateAvatar(PlayerDto player, UserAvatarUriDelegate avatarUriDelegate,
            WebImageLoader webImageLoader)
        {
            // The avatar is rebuilt on every SetPlayer. Old web images in the placeholder are
            // removed and disposed, then a new one is added if one could be created.
            var avatar = CreateAvatar(player.Id, player.IsSnUser, _avatarPlaceholder.Model.Size, avatarUriDelegate, webImageLoader);
            var prev = _avatarPlaceholder.FindByType<WebImageSceneObject>();
            foreach (var webImageSceneObject in prev)
            {
                _avatarPlaceholder.RemoveChild(webImageSceneObject, ComponentRemoveMode.Dispose);
            }
            if (avatar != null)
            {
                _avatarPlaceholder.AddChild(avatar);
            }
        }

        private SceneObject CreateAvatar(string id, bool available, Size size, UserAvatarUriDelegate avatarUriDelegate,
            WebImageLoader webImageLoader)
        {
            // Returns null when there is no delegate, the player is not available, or the delegate
            // gives no URI. The placeholder then stays empty.
            if(avatarUriDelegate == null || !available) return null;
            // The requested size matches the placeholder's model size.
            var uri = avatarUriDelegate(id, size.Width, size.Height);
            if (uri == null) return null;
            var avatar = new WebImageSceneObject(_root.Game, webImageLoader, true) {Url = uri};
            return avatar;
        }
    }
}
