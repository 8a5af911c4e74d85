/*
 * Runs a four-line pick round. The player picks one of four items per line, and each pick is sent
 * to a Processor for a PickDto whose icons fill the line and the result panel. Prepare (or
 * Restore, for a resumed round) must run after OnInitialize and before WaitForResult; all three
 * share the current line, the picks left and the built video list. When the picks run out, the
 * built videos are played line by line up to the losing line or the last line, dimming the buttons
 * halfway through each video.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame29.Rounds
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Threading.Tasks;

    using DynamicConfig;

    using Infra;

    using Evtero;
    using Evtero.Ext;
    using Evtero.Scene;

    using NewMinigameEngine.Core;
    using NewMinigameEngine.Helpers;
    using NewMinigameEngine.Selections;

    using Choice = NewMinigameEngine.Core.Choice;

    /// <summary>
    /// Scene for the pick round; its Multiplier is set by the first level-1 pick and divides the
    /// icon values of later picks.
    /// </summary>
    internal class EditorRound : SceneBase
    {
        #region Constants

        private const string PanelLoseStatePattern = "result{0}_lose";

        private const string MultiplierValuePattern = "x{0}";

        private const string NormalValuePattern = "{0}";

        /// <summary>
        /// Number of lines, and so the largest number of picks in one round.
        /// </summary>
        private const int MaxPicks = 4;

        #endregion

        #region Fields

        private readonly IEvteroEngine _engine;

        private readonly Dictionary<int, bool> _startVideosToBuild = new Dictionary<int, bool>
        {
            { 0, true },
            { 1, true },
            { 2, true }
        };

        private int _picksLeft;

        private int _currentLine;

        /// <summary>
        /// Line whose pick reported no win; once set, playback stops after this line.
        /// </summary>
        private int _loseLine;

        /// <summary>
        /// Once true, later picks still reveal their lines but are no longer sent to the processor.
        /// </summary>
        private bool _isLose;

        private SceneObject[] _lines;

        private SceneObject _bgSound;

        private SceneObject _itemSound;

        private SceneObject _instruction;

        private SceneObject _videoContainer;

        private SceneObject _videoHolder;

        private SceneObject _resultPanel;

        private Selection _currentSelection;

        private List<BonusVideo> _builtVideos;

        /// <summary>
        /// Entries are (line index, item index, dim state), looked up per button during playback.
        /// </summary>
        private List<Tuple<int, int, string>> _linesAndDimStates;

        #endregion

        #region Bindings

        public int Multiplier { get; private set; }

        #endregion

        #region Constructors

        public EditorRound(IEvteroEngine engine)
        {
            _engine = engine;
        }

        #endregion

        #region Properties

        public bool IsWin => !_isLose;

        protected override string ScenePath => "bonus/round0/scene.object";

        #endregion

        #region Methods

        protected override void Init()
        {
            // Starting at 1 keeps the division in WaitForResult unchanged until a level-1 pick
            // sets a real multiplier.
            Multiplier = 1;
        }

        public Task Prepare() => Prepare(MaxPicks, 0);

        /// <summary>
        /// Uses _lines and _builtVideos, so OnInitialize must have run first; builds one BonusVideo
        /// per dictionary entry, in order.
        /// </summary>
        public async Task Prepare(
            int picksLeft, int currentLine, Dictionary<int, bool> videosToBuild = null)
        {
            this._picksLeft = picksLeft;
            this._currentLine = currentLine;
            _currentSelection = new Selection(GetLineButtons(_lines[_currentLine]));

            _instruction.ToState(string.Format("reel{0}", _currentLine));

            if (videosToBuild == null)
            {
                videosToBuild = _startVideosToBuild;
            }

            foreach (var index in videosToBuild)
            {
                _builtVideos.Add(
                    await
                        _engine.BuildSceneAsync(() => new BonusVideo(index.Key, index.Value)));
            }
        }

        public void ToggleBgSound(bool isOn) => _bgSound.ToState(isOn ? "default" : "stop");

        protected override void OnInitialize()
        {
            _builtVideos = new List<BonusVideo>();
            _linesAndDimStates = new List<Tuple<int, int, string>>();

            _lines = PatternNodeSelector.Select<SceneObject>(Scene, "line{0}", 4).ToArray();

            _instruction = Scene.ById("instruction");
            _videoContainer = Scene.ById("video_container");
            _resultPanel = Scene.ById("result_panel");

            _videoHolder = Scene.ById("video_placeholder");

            _bgSound = Scene.ById("sound_bg");
            _itemSound = Scene.ById("sound_item");
        }

        public override void Dispose()
        {
            foreach (var builtVideo in _builtVideos)
            {
                builtVideo.Dispose();
            }

            base.Dispose();
        }

        public async Task WaitForResult(Processor processor)
        {
            var converter = new PickConverter();

            // Post-decrement: starting from 4, the body runs with _picksLeft 3, 2, 1, 0, so four
            // picks.
            while (_picksLeft-- > 0)
            {
                var currentResult = await _currentSelection.SelectionResult();

                var currentLine = _lines[_currentLine];

                // Only a fresh round reaches 3 here (4 decremented), so its first line shows
                // values as "x3" while later lines show plain numbers.
                var valuePattern = _picksLeft == 3 ? MultiplierValuePattern : NormalValuePattern;

                var buttons = GetLineButtons(_lines[_currentLine]).ToArray();

                _itemSound.ToState("default");
                // Goes through default before click, so each pick enters the click state from the
                // same state.
                _itemSound.ToState("click");

                foreach (var button in buttons)
                {
                    button.IsTouchable = false;
                }

                if (!_isLose)
                {
                    var dto =
                        await
                        processor.Process<PickDto>(currentResult, converter);

                    if (dto.Level == 1)
                    {
                        Multiplier = (int) dto.LevelAmount;
                    }

                    // Level-1 icons are shown as they come; later icons are integer-divided by
                    // Multiplier, e.g. [6,0,12,3] with Multiplier 3 becomes [2,0,4,1].
                    SetAllLineValues(
                        currentLine,
                        dto.Level == 1 ? dto.Icons : dto.Icons.Select(i => i / Multiplier).ToArray(),
                        _currentLine,
                        currentResult.SelectedIndex,
                        valuePattern);

                    // Dim states use the undivided icons: any value above zero gives win_dim.
                    _linesAndDimStates.AddRange(CalculateDimStatesForLine(dto.Icons, _currentLine));

                    switch (_currentLine)
                    {
                        case 2:
                            _builtVideos.Add(
                                await
                                _engine.BuildSceneAsync(() => new BonusVideo(dto.IsWin ? 3 : 0, dto.IsWin)));
                            break;
                        case 3:
                            _builtVideos.Add(
                                await
                                _engine.BuildSceneAsync(() => new BonusVideo(4, true)));
                            _builtVideos.Add(
                                await
                                _engine.BuildSceneAsync(
                                    () => new BonusVideo(dto.IsWin ? 5 : 1, dto.IsWin)));
                            break;
                    }

                    _isLose = !dto.IsWin;
                    if (_isLose)
                    {
                        _loseLine = this._currentLine;
                    }
                }

                await currentLine.ToStateAsync(
                    string.Format("no_item{0}", currentResult.SelectedIndex));

                await Scene.ById(string.Format("reel{0}", _currentLine)).ToStateAsync("show");

                if (_picksLeft > 0)
                {
                    // Pre-increment moves to the next line before it is shown and made selectable.
                    _lines[++_currentLine].ToState("show");
                    _instruction.ToState(string.Format("reel{0}", _currentLine));
                    _currentSelection = new Selection(GetLineButtons(_lines[_currentLine]));
                }
                else
                {
                    _instruction.ToState("empty");
                    PatternNodeSelector.Select<SceneObject>(Scene, "reel{0}", 4).ToState("anim");
                    Scene.ById("bg").ToState("appear");

                    await _videoContainer.ToStateAsync("appear");

                    // Waits for the start button inside the video container before any video
                    // plays.
                    _currentSelection = new Selection(new[] { _videoContainer.ById("start") });
                    await _currentSelection.SelectionResult();

                    ToggleBgSound(false);

                    var resultEnd = _isLose ? _loseLine : 3;

                    BonusVideo localVideo = null;

                    for (var i = 0; i <= resultEnd; i++)
                    {
                        // Where keeps the build order, so the start videos for a line play before
                        // the ones added during picks.
                        var videosForLine = _builtVideos.Where(v => v.LineIndex == i).ToList();
                        _resultPanel.ToState(
                            string.Format(
                                i == resultEnd && _isLose ? PanelLoseStatePattern : "result{0}",
                                i));

                        foreach (var bonusVideo in videosForLine)
                        {
                            // Each video is split into two equal waits; the line's buttons switch
                            // to their dim states between them.
                            var duration = bonusVideo.Duration/2;
                            var buildLineButtons = GetLineButtons(_lines[i]).ToArray();

                            _videoHolder.AddChild(bonusVideo.Scene);

                            // The previous video is removed only after the next one has been
                            // added; on the first pass localVideo is null and nothing is removed.
                            RemoveVideo(localVideo);

                            bonusVideo.PlayVideo();

                            await Scene.WaitAsync(duration);

                            for (var j = 0; j < buildLineButtons.Length; j++)
                            {
                                buildLineButtons[j].ToState(
                                    _linesAndDimStates.First(t => t.Item1 == i && t.Item2 == j).Item3);
                            }

                            await Scene.WaitAsync(duration);

                            localVideo = bonusVideo;
                        }
                    }

                    await Scene.WaitAsync(3000);
                }
            }
        }

        /// <summary>
        /// Rebuilds the scene from the pick history: one entry per finished line, with its icons
        /// and selected item.
        /// </summary>
        public async Task Restore(RestoreDto dto)
        {
            var history = dto.History;
            var length = history.Length;

            Dictionary<int, bool> builtVideosDict = _startVideosToBuild;

            // The first history entry holds the level-1 multiplier, as in a live first pick.
            Multiplier = (int)history.First().LevelAmount;

            await Prepare(MaxPicks - length, length, builtVideosDict);

            // With three lines done, the line-2 result video that WaitForResult would have built
            // is built here from the last entry's win flag.
            if (length == 3)
            {
                var isWin = history.Last().IsWin;
                _builtVideos.Add(
                    await
                        _engine.BuildSceneAsync(() => new BonusVideo(isWin ? 3 : 0, isWin)));
            }

            for (var i = 0; i < history.Length; i++)
            {
                var line = history[i];
                var linePicksLeft = _lines[i];
                var buttons = GetLineButtons(linePicksLeft).ToArray();
                var valuePattern = i == 0 ? MultiplierValuePattern : NormalValuePattern;
                foreach (var button in buttons)
                {
                    button.IsTouchable = false;
                }

                // Restored values are written as stored, without the division by Multiplier used
                // during live picks.
                SetAllLineValues(buttons, line.Icons, i, line.Selection, valuePattern);

                linePicksLeft.ToState(string.Format("no_item{0}", line.Selection));

                Scene.ById(string.Format("reel{0}", i)).ToState("show");
                
                _linesAndDimStates.AddRange(CalculateDimStatesForLine(line.Icons, i));

                // After the last finished line, the next line to pick is shown.
                if (i == history.Length - 1)
                {
                    _lines[this._currentLine].ToState("show");
                }
            }
        }

        /// <summary>
        /// Accepts null, for the first video in playback.
        /// </summary>
        private void RemoveVideo(SceneBase video)
        {
            if (video != null) 
                _videoHolder.RemoveChild(video.Scene, ComponentRemoveMode.RemoveWithState);
        }

        /// <summary>
        /// Overload that first collects the line's item buttons.
        /// </summary>
        private void SetAllLineValues(
            SceneObject line, IReadOnlyList<int> values, int lineIndex, int selection, string format)
        {
            SetAllLineValues(GetLineButtons(line).ToArray(), values, lineIndex, selection, format);
        }

        /// <summary>
        /// Writes each value to its button except the selected one, whose value goes to the panel
        /// text win{lineIndex}; e.g. values [10,0,5,20] with selection 2 set the buttons to
        /// "10","0","20" and the panel to "5".
        /// </summary>
        private void SetAllLineValues(
            IReadOnlyList<SceneObject> buttons, IReadOnlyList<int> values, int lineIndex, int selection, string format)
        {
            for (var i = 0; i < values.Count; i++)
            {
                if (i != selection)
                {
                    buttons[i].ById<TextSceneObject>("result").ChangeText(string.Format(format, values[i]));
                }
            }

            var win = _resultPanel.ById<TextSceneObject>($"win{lineIndex}");
            win.ChangeText(string.Format(format, values[selection]));
        }

        /// <summary>
        /// Finds the four item nodes item0 to item3 of a line.
        /// </summary>
        private static IEnumerable<SceneObject> GetLineButtons(SceneObject currentLine)
        {
            return PatternNodeSelector.Select<SceneObject>(currentLine, "item{0}", 4);
        }

        /// <summary>
        /// Produces one tuple per icon, in icon order, so the item index matches the button index.
        /// </summary>
        private static IEnumerable<Tuple<int, int, string>> CalculateDimStatesForLine(
            IEnumerable<int> icons, int currentLine)
        {
            return icons.Select((t, i) => new Tuple<int, int, string>(currentLine, i, t > 0 ? "win_dim" : "lose_dim"));
        }

        #endregion

        /// <summary>
        /// Loads a win or lose video scene by index and exposes its play length and the line it
        /// belongs to.
        /// </summary>
        private class BonusVideo : SceneBase
        {
            #region Constants

            private const string LosePathTemplate = "bonus/round0/lose{0}.object";

            private const string WinPathTemplate = "bonus/round0/win{0}.object";
            #endregion

            #region Fields

            private readonly int _index;

            private readonly bool _isWin;

            #endregion

            #region Constructors

            public BonusVideo(int index, bool isWin)
            {
                _index = index;
                _isWin = isWin;
            }

            #endregion

            #region Properties

            public int LineIndex
            {
                get
                {
                    if (!_isWin)
                    {
                        return _index + 2;
                    }

                    if (_index <= 2)
                    {
                        return _index;
                    }

                    if (_index == 3)
                    {
                        return 2;
                    }

                    return 3;
                }
            }

            /// <summary>
            /// Length of the play state of the scene's first component, used by the caller to time
            /// its waits.
            /// </summary>
            public float Duration => ((SceneObject)this.Scene.Components.All[0]).FindStateDuration("play");

            protected override string ScenePath => string.Format(_isWin ? WinPathTemplate : LosePathTemplate, _index);

            #endregion

            #region Methods

            /// <summary>
            /// Starts the same first component that Duration measures.
            /// </summary>
            public void PlayVideo() => ((SceneObject)this.Scene.Components.All[0]).ToState("play");

            #endregion
        }
    }
}
