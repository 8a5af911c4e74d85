/*
 * Builds the scene actions for the free-spin progress panel: an icon flies from a stopped reel
 * position to a numbered step on the panel, and some calls also switch a panel item and its
 * matching reel icon to their transformed states. The constructor finds the scene objects by name
 * once and keeps them in dictionaries whose keys start at 1. The CreateAnimation overloads only
 * compose actions, while Reset and Restore post states straight away. SetFractFlag has to run
 * before SetBalance so that the chosen number format is used.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    using Components = ReelsEngine.Components;
    using Sounds = ReelsEngine.BaseGame.ActionPlans.Sounds;

    internal class BrewfestFreeSpinProgressPanelAnimator
    {
        /// <summary>
        /// Number of step placeholders, keyed 1 to 15 and found in the scene as step_0 to step_14.
        /// </summary>
        private const int ProgressiveCount = 15;

        /// <summary>
        /// Items are keyed 1 to 5, and item 5 (ItemsCount) is the item that every flight animates.
        /// </summary>
        private const int ItemsCount = 5;
        
        private const int IconsCount = 4;
        
        /// <summary>
        /// Icon ids 14 to 17 belong to item keys 1 to 4, so item key k matches icon id IconOffset +
        /// k - 1.
        /// </summary>
        private const int IconOffset = 14;

        private const float FlyDuration = 1000f;
		
		private const string FlyingObjectkName = "icon_fly";

	    private const string StepFormat = "step_{0}";
		
		private const string ItemPattern = "item_{0}";
		
		private const string IconsHolderName = "icons_holder";
		
		private const string TotalWinTextName = "total_bonus_win";
		
		private const string TransformToWildSoundName = "bottom_panel_wild_sound";
		
		private const string FlyingIconSoundName = "brick";

	    private const string DefaultAnimationName = "";
		
		private const string FlyingIconDefaultStateName = "default";
		
		private const string FlyingIconEnabledStateName = "show";
		
		private const string FlyingIconFlytateName = "fly";

	    private const string PanelIconEnabledStateName = "down";
		
		private const string ItemTransformStateName = "anim";

	    private const string StaticTransformedStateName = "wild";
		
		private const string PanelIconDisabledStateName = "up";

	    private const string StaticNotTransformedStateName = "start";

	    private const string IconTransformStateName = "anim";

	    private const string IconWildStateName = "wild";

		private const string IconDefaultStateName = "default";
		
		private const string DefaultTextFormat = "#,0.00";
		
		private const string ItemsRtStates = "fs_icons_rt_states";
		
		private const string TotalWinPanel = "cover_beer_total_win_bg";
		
		private const string WinState = "win";

        private readonly ReelEngine _engine;
        private readonly SceneObject _flyingIcon;
        private readonly Dictionary<int, SceneObject> _destPlaceholders;
        private readonly Dictionary<int, SceneObject> _items;
        private readonly Dictionary<int, SceneObject> _icons;
        /// <summary>
        /// Icons holder position plus half the size of slot_end; it is added to a stopped entity's
        /// position to place the flying icon.
        /// </summary>
        private readonly Vector2D _offset;
        private readonly int _lastReelIdx;
        private readonly int _iconId;
        private readonly TextSceneObject _balanceText;
        private readonly BaseSoundSceneObject _turnSound;
        private readonly BaseSoundSceneObject _flySound;
        private readonly SceneObject _itemsRTStates;
        private readonly SceneObject _totalWinPanel;
	    /// <summary>
	    /// Set only by SetFractFlag; when true, SetBalance writes two decimals in invariant
	    /// culture, and otherwise it uses ToCommaSeparatedString.
	    /// </summary>
	    private bool _showFract;

        internal BrewfestFreeSpinProgressPanelAnimator(ReelEngine engine, SceneObject rootScene, int lastReelIdx, int iconId, List<LongIcon> longIcons)
        {
            _engine = engine;
            _flyingIcon = rootScene.BFSearch<SceneObject>(FlyingObjectkName);
            _destPlaceholders = new Dictionary<int, SceneObject>(ProgressiveCount);
            for (var i = 0; i < ProgressiveCount; i++)
            {
                // Keys are shifted by one from the scene names, so key 1 maps to "step_0".
                _destPlaceholders[i + 1] = rootScene.BFSearch<SceneObject>(string.Format(StepFormat, i));
            }
            _items = new Dictionary<int, SceneObject>(ItemsCount);
            for (var i = 0; i < ItemsCount; i++)
            {
                _items[i + 1] = rootScene.BFSearch<SceneObject>(string.Format(ItemPattern, i));
            }
            _icons = new Dictionary<int, SceneObject>(IconsCount);
            for (var i = 0; i < IconsCount; i++)
            {
                var iconIdx = i + IconOffset;
                var isLongIcon = longIcons != null && longIcons.Any(longIcon => longIcon.Icon == iconIdx);
                // Long icons use id * 100 + 1, so icon 15 becomes 1501 when it is a long icon;
                // other icons keep their plain id.
                var icon = isLongIcon ? iconIdx * 100 + 1 : iconIdx;
                _icons[i + 1] = _engine.IconModel.Icon(0, icon).Components.All[0] as SceneObject;
            }
	        // The offset is taken once here, so later changes to the holder's position or size are
	        // not picked up.
	        _offset = rootScene.BFSearch<SceneObject>(IconsHolderName).Model.Position;
	        var size = rootScene.FindById<SceneObject>("slot_end").Model.Size;
	        _offset += new Vector2D(size.Width/2, size.Height/2);
            _lastReelIdx = lastReelIdx;
            _iconId = iconId;
            _balanceText = rootScene.BFSearch<TextSceneObject>(TotalWinTextName);
            _totalWinPanel = rootScene.BFSearch<SceneObject>(TotalWinPanel);
	        var turnSoundObj = rootScene.BFSearch<SceneObject>(TransformToWildSoundName);
	        // The sounds are optional; when a field stays null, the animations use an EmptyAction
	        // in place of the stop and play steps.
	        if (turnSoundObj != null && turnSoundObj.Components.All.Count > 0)
	        {
		        _turnSound = turnSoundObj.Components.All[0] as BaseSoundSceneObject;
	        }
	        var flyingIconSoundObj = rootScene.BFSearch<SceneObject>(FlyingIconSoundName);
	        if (flyingIconSoundObj != null && flyingIconSoundObj.Components.All.Count > 0)
	        {
		        _flySound = flyingIconSoundObj.Components.All[0] as BaseSoundSceneObject;
	        }
	        _itemsRTStates = rootScene.BFSearch<SceneObject>(ItemsRtStates);
            // _showFract is still false at this point, so the initial zero is written with
            // ToCommaSeparatedString.
            SetBalance(0);
        }

        /// <summary>
        /// Positions are set when this method is called, not when the action plays. The sequence
        /// resets the flying icon, shows it, waits for the length of the show state, restarts the
        /// fly sound, moves the icon in a straight line over FlyDuration to step destHolderId,
        /// lights that step, then animates item 5 and the total-win panel. If the source icon is
        /// missing, an EmptyAction is returned.
        /// </summary>
        internal AbstractIntervalAction CreateAnimation(int iconLineId, int destHolderId)
        {
            var reelIdleEnt = _engine.GetStopedEntity(_lastReelIdx, iconLineId);
            var srcIcon = _engine.IconModel.Icon(_lastReelIdx, _iconId);
	        var srcIconWild = _engine.IconModel.Icon(_lastReelIdx, _iconId, true);
            if (srcIcon == null)
                return new EmptyAction();

            var reelIdlePos = reelIdleEnt.Get<Vector2D>(_engine.EntitiesEngine.GetComponentIndex(Components.ComponentNames.Position)) + _offset;
            _flyingIcon.Model.Position = reelIdlePos;
			srcIconWild.Model.Position = reelIdlePos;

			// Waiting this long lets the show state finish before the fly state is posted.
			var duration = _flyingIcon.FindStateDuration(FlyingIconEnabledStateName);
            return new SequenceAction(
				new FuncAction(() => _flyingIcon.PostStateMachineEvent(FlyingIconDefaultStateName)), 
				new FuncAction(() => _flyingIcon.PostStateMachineEvent(FlyingIconEnabledStateName)), 
				new EmptyAction().WithDuration(duration), 
				_flySound != null ? Sounds.Stop(_flySound) : new EmptyAction(), 
				_flySound != null ? Sounds.Play(_flySound) : new EmptyAction(), 
				new FuncAction(() => _flyingIcon.PostStateMachineEvent(FlyingIconFlytateName)), 
				new FuncAction(() => _items[ItemsCount].PostStateMachineEvent(StaticNotTransformedStateName)), 
				new MoveToObject(_flyingIcon, _destPlaceholders[destHolderId]).WithInterpolateFunction(Vector2D.LinearInterpolation).WithDuration(FlyDuration),
				new FuncAction(() => _flyingIcon.PostStateMachineEvent(FlyingIconDefaultStateName)),
				new FuncAction(() => _destPlaceholders[destHolderId].PostStateMachineEvent(PanelIconEnabledStateName)),
				new FuncAction(() => _items[ItemsCount].PostStateMachineEvent(ItemTransformStateName)),
				new FuncAction(() => _totalWinPanel.PostStateMachineEvent(WinState)));
        }

	    /// <summary>
	    /// Runs the plain flight first, then one parallel block of transform steps, then sets the
	    /// item and its icon to wild and returns item 5 to its start state. An itemId with no icon
	    /// (5, or any key outside 1 to 4) falls back to the plain flight only.
	    /// </summary>
	    internal AbstractIntervalAction CreateAnimation(int iconLineId, int destHolderId, int itemId, List<List<int>> viewReels)
	    {
			var list = new List<AbstractIntervalAction>();
			if (!_icons.ContainsKey(itemId))
			{
				return CreateAnimation(iconLineId, destHolderId);
			}
			var state = _icons[itemId].StateMachine.FindStateById(IconTransformStateName);
			// The reel icon is animated only when its id is visible somewhere in viewReels; for
			// example, itemId 2 looks for id 15.
			if (viewReels.SelectMany(p => p).Any(p => p == IconOffset + itemId - 1))
			{
				list.Add(new FuncAction(() => _icons[itemId].PostStateMachineEvent(state.Id)));
			}
	        if (_turnSound != null)
	        {
		        list.Add(Sounds.Stop(_turnSound));
		        list.Add(Sounds.Play(_turnSound));
	        }
	        list.Add(new FuncAction(() =>
	        {
		        _items[itemId].PostStateMachineEvent(ItemTransformStateName);
				// The runtime-states object gets the zero-based item name, so itemId 2 posts
				// "item_1".
				_itemsRTStates.PostStateMachineEvent(string.Format(ItemPattern, itemId - 1));
	        }));
			list.Add(new FuncAction(() =>
			{
				_items[ItemsCount].PostStateMachineEvent(ItemTransformStateName);
			}));
			list.Add(new FuncAction(() => _totalWinPanel.PostStateMachineEvent(WinState)));
			// This wait keeps the parallel block at least as long as the enter action of the
			// icon's transform state, so the wild states that follow are not posted too early.
			list.Add(new EmptyAction().WithDuration(state.EnterAction.Duration));
			var animationAction = CreateAnimation(iconLineId, destHolderId);
		    return new SequenceAction(
				animationAction, 
				new ParallelAction(list), 
				new FuncAction(() => _icons[itemId].PostStateMachineEvent(StaticTransformedStateName)), 
				new FuncAction(() => _items[itemId].PostStateMachineEvent(StaticTransformedStateName)),
				new FuncAction(() => _items[ItemsCount].PostStateMachineEvent(StaticNotTransformedStateName)));
	    }

		/// <summary>
		/// Final flight: after the normal flight, item 5 gets "big_win" and the runtime-states
		/// object gets "item_4".
		/// </summary>
		internal AbstractIntervalAction CreateFinalAnimation(int iconLineId, int destHolderId)
		{
			return new SequenceAction(
				CreateAnimation(iconLineId, destHolderId),
                new FuncAction(() =>
                {
                    _items[ItemsCount].PostStateMachineEvent("big_win");
                    _itemsRTStates.PostStateMachineEvent(string.Format(ItemPattern, IconsCount));
                }),
                new FuncAction(() => _totalWinPanel.PostStateMachineEvent(WinState)));
		}

        /// <summary>
        /// Returns the panel to its starting look: steps go up, items go to their start state, and
        /// reel icons go to their default state.
        /// </summary>
        internal void Reset()
        {
            ResetDictItemsToState(_destPlaceholders, PanelIconDisabledStateName);
            ResetDictItemsToState(_items, StaticNotTransformedStateName);
            ResetDictItemsToState(_icons, FlyingIconDefaultStateName);
        }

        private void ResetDictItemsToState(IDictionary<int, SceneObject> dict, string stateName)
        {
            foreach (var item in dict.Values)
            {
                item.PostStateMachineEvent(stateName);
            }
        }

	    internal void SetBalance(double balance)
	    {
		    if (_balanceText == null)
		    {
			    return;
		    }
			_balanceText.Text = _showFract ? balance.ToString(DefaultTextFormat, System.Globalization.CultureInfo.InvariantCulture) : balance.ToCommaSeparatedString();
	    }

	    /// <summary>
	    /// Sets the final states without animation. Every 3 steps complete one item, so progress 7
	    /// lights steps 1 to 7 and transforms items 1 and 2. A progress above 15 has no placeholder
	    /// key.
	    /// </summary>
	    internal void Restore(int progress, double balance)
	    {
		    for (var i = 1; i <= progress; i++)
		    {
			    _destPlaceholders[i].PostStateMachineEvent(PanelIconEnabledStateName);
		    }
			for (var i = 1; i <= progress/3; i++)
		    {
			    _items[i].PostStateMachineEvent(StaticTransformedStateName);
				// Item 5 has no reel icon, so the key is checked first.
				if (_icons.ContainsKey(i))
				{
					_icons[i].PostStateMachineEvent(StaticTransformedStateName);
				}
		    }
		    SetFractFlag(balance);
		    SetBalance(balance);
	    }

	    /// <summary>
	    /// Call this before SetBalance so the format fits the value being shown.
	    /// </summary>
	    internal void SetFractFlag(double balance)
	    {
		    // A remainder below 0.01 counts as whole, so 12.005 is shown without decimals and 12.5
		    // is shown as "12.50". A negative balance gives a remainder below zero, so it is also
		    // treated as whole.
		    _showFract = !(balance % 1 < 0.01);
	    }
    }
}
