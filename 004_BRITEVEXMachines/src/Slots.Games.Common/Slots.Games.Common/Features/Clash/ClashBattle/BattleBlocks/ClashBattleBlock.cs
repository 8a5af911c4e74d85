/*
 * Lays out and animates the clash battle panel: a hero and stacks of monsters share one ordered
 * row of slot containers, grouped by type in a fixed priority order. ClashBattleGroupBlockAnimator
 * owns the pooled item nodes and one ClashBattleGroupBlockItem per priority entry. Adding an item
 * recomputes every group's slot indices at once, and the returned interval actions move and
 * restate the nodes later, when played. Removal works the same way: the group's list is cleared as
 * soon as its action is built, the remaining groups are renumbered, and a parallel move slides
 * them into the freed slots. OnInitialize must run before any item is added, because the groups
 * are created there.
 */
using Linq.Extras;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.AnimationActions.Transform;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Enums;
using BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Dtos;
using SM.TextValueFormatter;
using SM.TextValueFormatter.Implementation.Container;
using Evtero;
using Evtero.Actions.Interval;
using Evtero.Fsm;
using Evtero.Scene.V3;
using System.Collections.Generic;
using System.Linq;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.BattleBlocks
{
    /// <summary>
    /// Per-node slot state for one pooled item. PositionId is the slot it occupies in the shared
    /// position list and FinishPositionId the slot it is heading to; both are -1 while unused.
    /// ForceSetPosition marks an item whose placement after being added is still pending, and
    /// together with Status it decides whether the item is snapped into place or animated.
    /// </summary>
    public class ClashBattleBlockItem
    {
        public ItemStatus Status;
        public int PositionId;
        public int FinishPositionId;
        public int Type;
        public bool ForceSetPosition;
        public readonly ControlNode Item;
        public readonly BitmapTextNode TextBlock;

        public ClashBattleBlockItem(ControlNode item)
        {
            Item = item;
            // The text child is looked up only when a node was given; a null node leaves TextBlock
            // null too.
            TextBlock = Item?.FindById<BitmapTextNode>("txt");
            ResetParams();
        }
        
        /// <summary>
        /// Returns the item to the pool, since GetFreeItem picks any item whose Status is Inactive.
        /// </summary>
        public void ResetParams()
        {
            ForceSetPosition = false;
            Status = ItemStatus.Inactive;
            PositionId = -1;
            FinishPositionId = -1;
            Type = -1;
        }
    }
    
    /// <summary>
    /// Drives the whole panel. Monster nodes come from view children matching item_{0} and form a
    /// pool, while the hero has its own node. Slots come from position{0} children, and
    /// _itemsPositionsPriority gives the order of type groups along them, so a type's index in that
    /// array decides where its group starts.
    /// </summary>
    public class ClashBattleGroupBlockAnimator
    {
        protected readonly List<ContainerNode> _itemsPositions;
        /// <summary>
        /// Type ids in layout order, including the hero's type, because the hero is added through
        /// the same path as monsters.
        /// </summary>
        protected int[] _itemsPositionsPriority;
        protected ControlNode _view;
        protected readonly List<ClashBattleGroupBlockItem> _activeBlocks;
        private readonly List<ClashBattleBlockItem> _items;
        protected readonly ClashBattleBlockItem _heroItem;
        /// <summary>
        /// Duration of the timer node's show state, used as the stagger step when monsters burn; it
        /// stays 0 when the view has no timer child.
        /// </summary>
        protected readonly int _burningDelay;

        public ClashBattleGroupBlockAnimator(ControlNode view, int[] itemsPositionsPriority)
        {
            _view = view;

            _items = new List<ClashBattleBlockItem>();
            _activeBlocks = new List<ClashBattleGroupBlockItem>();

            _itemsPositionsPriority = itemsPositionsPriority;

            foreach (var item in view.GetAllChildByPattern<ControlNode>("item_{0}").ToList())
            {
                _items.Add(new ClashBattleBlockItem(item));
            }
                       
            _heroItem = new ClashBattleBlockItem(view.FindById<ControlNode>("hero"));        

            var timer = _view.FindById<ControlNode>("timer");
            if (timer != null)
            {
                _burningDelay = (int)timer.FindStateDuration("show");
            }

            // Slot containers shared by every group; PositionId and FinishPositionId are indices
            // into this list.
            _itemsPositions = _view.GetAllChildByPattern<ContainerNode>("position{0}").ToList();
        }

        /// <summary>
        /// Creates one group per priority entry, in priority order, so _activeBlocks[i] matches
        /// _itemsPositionsPriority[i]. Each group's prize label is its txt_{type} child; when that
        /// lookup yields null, the group skips all label handling.
        /// </summary>
        public virtual void OnInitialize()
        {
            foreach (var itemStackPosition in _itemsPositionsPriority)
            {
                _activeBlocks.Add(new ClashBattleGroupBlockItem(
                    itemStackPosition, 
                    _itemsPositions,
                    _view.FindById<ControlNode>($"txt_{itemStackPosition}")));
            }
        }

        public void OnDispose()
        {
            _view = null;
        }

        /// <summary>
        /// Registers the hero and then every monster of each stack right away, so all slot indices
        /// are final before anything animates. The returned action first switches the panel to its
        /// show state, then plays every group's entry animation in parallel.
        /// </summary>
        public AbstractIntervalAction InitStartSetItems(IReadOnlyList<StackMonstersDto> monstersFinishValues)
        {
            AddItem((int)PositionType.Hero);

            foreach (var item in monstersFinishValues)
            {
                for (int i = 0; i < item.MonstersAmount; i++)
                {
                    AddItem(item.MonsterType, item.PrizePool);
                }
            }

            return new SeriesAction(new ChangeStateAction("show", () => _view.StateMachine),
                                    AddItemAction());
        }

        public AbstractIntervalAction AddItemAction()
        {
            var actions = ParallelActionBuilder.CreateActionBuilder();

            for (int i = 0; i < _activeBlocks.Count; i++)
            {
                var groupBlock = _activeBlocks[i];
                actions.Add(groupBlock.AddItemAction());
            }

            return actions.Build();
        }

        /// <summary>
        /// Takes a pooled node, puts it at the front of its type's group and renumbers all groups.
        /// Example with priority [hero, 1, 2], one hero and two type-1 monsters present: a new
        /// type-2 monster starts at slot 3 and also targets slot 3. Returns the world position of
        /// its target slot, or Vector2D.Infinity when no inactive monster node is left, in which
        /// case nothing changes.
        /// </summary>
        public Vector2D AddItem(int type, double prizePool = 0)
        {
            var item = GetFreeItem(type);

            if (item == null)
            {
                return Vector2D.Infinity;
            }

            InitAndAddItem(type, item, prizePool);
            UpdateItemPositions(type);
            UpdateItemsParams();

            return _itemsPositions[item.FinishPositionId].TransformModel.WorldTransform.Position;
        }

        /// <summary>
        /// Plays the hero's lose state and returns it to default, frees the hero item, then after a
        /// 500 ms pause hides the whole panel.
        /// </summary>
        public AbstractIntervalAction FallHero()
        {   
            return new SeriesAction(
                    new WaitAndChangeStateAction("lose", "default", _heroItem.Item),
                    new FuncIntervalAction(() =>
                        {
                            _heroItem.ResetParams();
                        }, true),
                    new DelayAction(500),
                    HideClashPanelAction());
        }

        public ChangeStateAction HideClashPanelAction()
        {
            return new ChangeStateAction("default", () => _view.StateMachine);
        }

        /// <summary>
        /// Relies on _activeBlocks being in the same order as the priority array, as built by
        /// OnInitialize.
        /// </summary>
        public ClashBattleGroupBlockItem GetBattleGroupBlockByType(int type)
        {
            return _activeBlocks[GetBlockPositionPriorityByType(type)];
        }

        /// <summary>
        /// Only the super hero has a transform state to wait for; otherwise a zero-length action is
        /// returned.
        /// </summary>
        public AbstractIntervalAction PrepareForFight(bool isSuperHero)
        {
            if (isSuperHero)
            {
                return new WaitStateAction("transform_super", () => _heroItem.Item.StateMachine);
            }
            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// Builds the kill sequence for one type's group: staggered burning, then each monster's
        /// lose state together with the prize update and label exit, then the remaining groups
        /// sliding into the freed slots. The hero's beat animation starts at once, and the kill
        /// sequence runs in parallel with it after a 500 ms delay.
        /// </summary>
        public virtual AbstractIntervalAction RemoveItemsByType(int type, AbstractIntervalAction updatePrizeAction, bool isSuperHero)
        {
            var animation = SeriesActionBuilder.CreateActionBuilder();
            animation.Add(GetBattleGroupBlockByType(type).AnimationOfKillingMonsters(_burningDelay));
            animation.Add(GetBattleGroupBlockByType(type).RemoveItems(updatePrizeAction));
            // RemoveItems has already emptied the group, so this renumbering closes the gap. It
            // must run before RemoveActions, which reads the new FinishPositionIds.
            UpdateItemsParams();

            animation.Add(RemoveActions());

            return new ParallelInterval(
                HeroBeatAnimation(isSuperHero),
                new SeriesAction(
                        new DelayAction(500),
                        animation.Build()));
        }

        public AbstractIntervalAction PlayHeroIdleAnimation()
        {
            return new ChangeStateAction(GetHeroIdleStateByPosition(), () => _heroItem.Item.StateMachine);
        }

        /// <summary>
        /// Index of the type in the priority array, which is also its group's index in
        /// _activeBlocks.
        /// </summary>
        public int GetBlockPositionPriorityByType(int type)
        {
            return _itemsPositionsPriority.IndexOf(type);
        }

        protected virtual string GetHeroIdleStateByPosition()
        {
            return "idle";
        }

        /// <summary>
        /// Sum of the sizes of all groups ahead of the type's group, which is the first slot of
        /// that group.
        /// </summary>
        protected int CalculatePositionId(int type)
        {
            var postitionId = 0;
            var relativePosition = GetBlockPositionPriorityByType(type);
      
            for (int i = 0; i < relativePosition; i++)
            {
                postitionId += _activeBlocks[i].BattleBlocks.Count; 
            }
            return postitionId;
        }

        protected AbstractIntervalAction HeroBeatAnimation(bool isSuperHero)
        {
            return new ChangeStateAction(isSuperHero ? "win_super" : "win", () => _heroItem.Item.StateMachine);
        }

        /// <summary>
        /// Assigns consecutive target slots across groups in priority order. Empty groups are
        /// skipped but still add zero to the running start, so group sizes [1, 0, 3] get starts 0,
        /// 1 and 1.
        /// </summary>
        protected void UpdateItemsParams()
        {
            var startPositionIndex = 0;
            
            foreach (var group in _activeBlocks)
            {
                if (group.BattleBlocks.Count > 0)
                {
                    group.UpdateItemsParams(startPositionIndex);
                }
                
                startPositionIndex += group.BattleBlocks.Count;
            }
        }

        protected AbstractIntervalAction RemoveActions()
        {
            var actions = ParallelActionBuilder.CreateActionBuilder();

            foreach (var group in _activeBlocks)
            {
                actions.Add(group.MoveToCorrectPosition());
            }

            return actions.Build();
        }

        /// <summary>
        /// PositionId is computed before the group's existing members are shifted, so it is the
        /// group's first slot; the item is then inserted at index 0 of the group with the matching
        /// type. The prize value replaces the group's previous value rather than adding to it.
        /// </summary>
        private void InitAndAddItem(int type, ClashBattleBlockItem item, double prizePool)
        {
            item.PositionId = CalculatePositionId(type);
            item.Type = type;
            item.Status = ItemStatus.Showing;
            item.ForceSetPosition = true;

            foreach (var groupBlockItem in _activeBlocks)
            {
                if (groupBlockItem.Type == type)
                {
                    groupBlockItem.AddItem(item);
                    groupBlockItem.PrizePoolValue  = prizePool;
                }
            }
        }

        private void UpdateItemPositions(int type)
        {
            // Update position for each stack, if we add an item in first stack we need to update others
            foreach (var groupBlockItem in _activeBlocks)
            {
                var newBlockPriority = GetBlockPositionPriorityByType(type);
                // Only groups strictly after the new item's group move by one slot; the item's own
                // group was already shifted inside AddItem.
                bool isPositionAfterAddItem = GetBlockPositionPriorityByType(groupBlockItem.Type) > newBlockPriority;
                if (isPositionAfterAddItem)
                {
                    groupBlockItem.UpdatePositionAfterAddItem();
                }
            }
        }

        /// <summary>
        /// The hero type always gets the single hero node. Monsters take the first inactive pooled
        /// node, or null when every node is busy.
        /// </summary>
        private ClashBattleBlockItem GetFreeItem(int type)
        {
            switch (type)
            {
                // Hero
                case (int)Features.Clash.ClashBattle.Enums.PositionType.Hero:
                    return _heroItem;

                default:
                    return _items.Find(i => i.Status == ItemStatus.Inactive);
            }
        }
    }

    /// <summary>
    /// One type's stack of items plus an optional prize label. BattleBlocks is kept newest-first,
    /// because AddItem inserts at index 0, and the label is centred between the target slots of the
    /// group's first and last items.
    /// </summary>
    public class ClashBattleGroupBlockItem
    {
        public List<ClashBattleBlockItem> BattleBlocks;
        public readonly ClashBattleBlockItem PrizePoolBlock;

        readonly List<ContainerNode> _itemsPositions;
        readonly RangeFormatContainer _formatter;

        public readonly int Type;

        public double PrizePoolValue
        {
            private get; set;
        }

        public ClashBattleGroupBlockItem(int type, List<ContainerNode> itemsPositions, ControlNode prizePoolBlock = null)
        {
            Type = type;
            _itemsPositions = itemsPositions;

            // Wrapped even when the node is null, so PrizePoolBlock itself is never null; callers
            // test PrizePoolBlock.Item instead.
            PrizePoolBlock = new ClashBattleBlockItem(prizePoolBlock);
            BattleBlocks = new List<ClashBattleBlockItem>();

            _formatter = new RangeFormatContainer(RangeFormatterInfoPresets.ShortRangeFormatterInfos);
        }

        /// <summary>
        /// Existing members each move one slot back before the new item takes the front. The first
        /// item added to an empty group flags the label, so its first placement in
        /// UpdatePrizePoolParams is set directly instead of animated.
        /// </summary>
        public void AddItem(ClashBattleBlockItem item)
        {
            if (PrizePoolBlock.Item != null && BattleBlocks.Count == 0)
            {
                PrizePoolBlock.ForceSetPosition = true;
            }

            UpdatePositionAfterAddItem();

            BattleBlocks.Insert(0, item);
        }

        public void UpdatePositionAfterAddItem()
        {
            foreach (var block in BattleBlocks)
            {
                block.PositionId += 1;
            }
        }

        /// <summary>
        /// Gives items target slots startPosition, startPosition + 1 and so on in list order,
        /// clamped to the last slot. Example: with 10 slots, start 8 and three items, the targets
        /// are 8, 9 and 9.
        /// </summary>
        public void UpdateItemsParams(int startPosition)
        {
            if (!BattleBlocks.Any())
            {
                return;
            }

            for (int i = 0; i < BattleBlocks.Count; i++)
            {
                BattleBlocks[i].FinishPositionId = startPosition + i;

                if (_itemsPositions.Count - 1 < startPosition + i)
                {
                    BattleBlocks[i].FinishPositionId = _itemsPositions.Count - 1;
                }

                // Items still flagged and inactive are snapped straight to their target: the
                // slot's world transform is recomputed first, then converted into the local space
                // of the item's parent.
                if (BattleBlocks[i].ForceSetPosition && BattleBlocks[i].Status == ItemStatus.Inactive)
                {
                    BattleBlocks[i].PositionId = BattleBlocks[i].FinishPositionId;

                    var itemPosition = _itemsPositions[BattleBlocks[i].PositionId];
                    var item = BattleBlocks[i].Item;

                    itemPosition.TransformModel.CalculateWorldParams(itemPosition.Parent.TransformModel);

                    item.TransformModel.Position = item.Parent.TransformModel.InvertTransformVector(
                        itemPosition.TransformModel.WorldTransform.Position);

                }
            }

            // Label placement depends on the new target slots, so it runs after the loop.
            if (PrizePoolBlock.Item != null)
            {
                UpdatePrizePoolParams();
            }
        }

        /// <summary>
        /// Staggers the burning states so the item at the end of the list burns first. Example with
        /// three items and a delay of 200: indexes 0, 1 and 2 wait 600, 400 and 200 ms.
        /// </summary>
        public AbstractIntervalAction AnimationOfKillingMonsters(int delay)
        {
            var actions = ParallelActionBuilder.CreateActionBuilder();

            for (int i = 0; i < BattleBlocks.Count; i++)
            {
                var battleBlock = BattleBlocks[i];
                actions.Add(new SeriesAction(
                                new DelayAction(delay * (BattleBlocks.Count - i)),
                                new WaitStateAction($"burning{battleBlock.Type}", () => battleBlock.Item.StateMachine)));
            }

            return actions.Build();
        }

        /// <summary>
        /// Each monster plays its type-specific lose state, returns to default and is then reset,
        /// which puts its node back in the pool. When the group has a label, the caller's prize
        /// update and the label's lose state run alongside.
        /// </summary>
        public AbstractIntervalAction RemoveItems(AbstractIntervalAction updatePrizeAction)
        {
            var actions = ParallelActionBuilder.CreateActionBuilder();

            foreach (var blockItem in BattleBlocks)
            {
                actions.Add(new SeriesAction(
                                new WaitAndChangeStateAction($"lose{blockItem.Type}", "default", blockItem.Item),
                                new FuncIntervalAction(
                                    () =>
                                    {
                                        blockItem.ResetParams();
                                    }, true)));

            }

            if (PrizePoolBlock.Item != null)
            {
                actions.Add(updatePrizeAction);
                actions.Add(new WaitAndChangeStateAction("lose", "default", PrizePoolBlock.Item));
            }

            // The list is emptied now, while the actions keep their own item references, so the
            // group already counts as empty for renumbering before the animation has played.
            BattleBlocks.Clear();

            return actions.Build();
        }

        /// <summary>
        /// Moves every item to its target slot over 500 ms and clears its force flag on arrival.
        /// The label moves to its new centre only while the group still has items.
        /// </summary>
        public AbstractIntervalAction MoveToCorrectPosition()
        {
            var actions = ParallelActionBuilder.CreateActionBuilder();

            foreach (var activeItem in BattleBlocks)
            {
                actions.Add(new SeriesAction(
                                        DelayForHeroMovingAnimation(activeItem),
                                        new MoveAction(activeItem.Item, _itemsPositions[activeItem.FinishPositionId].TransformModel.WorldTransform.Position, 500),
                                        new FuncIntervalAction(() =>
                                        {
                                            activeItem.ForceSetPosition = false;
                                        }, true)));

                // HeroAnimationDuringMoving reads the distance PositionId - FinishPositionId, so
                // it must be built before the next line overwrites PositionId with the target.
                actions.Add(HeroAnimationDuringMoving(activeItem));

                activeItem.PositionId = activeItem.FinishPositionId;
            }

            if (PrizePoolBlock.Item != null && BattleBlocks.Count > 0)
            {
                actions.Add(new MoveAction(PrizePoolBlock.Item, CalculatePrizePoolFinishPosition(), 500));
            }

            return actions.Build();
        }

        /// <summary>
        /// Entry animation for newly added items. Items that are flagged and inactive wait 500 ms
        /// instead of moving, and all others move to their target. After 50 ms, items that are
        /// flagged and still Showing switch to their idle state, and then the flag is cleared.
        /// </summary>
        public AbstractIntervalAction AddItemAction()
        {
            var actions = ParallelActionBuilder.CreateActionBuilder();

            foreach (var itemGroup in BattleBlocks)
            {
                var changeStateAction = GetChangeStateAddItemAction(itemGroup);
                AbstractIntervalAction moveAction = GetMoveAddItemAction(itemGroup);

                actions.Add(new SeriesAction(
                                moveAction,
                                new DelayAction(50),
                                changeStateAction,
                                new FuncIntervalAction(() =>
                                {
                                    itemGroup.ForceSetPosition = false;
                                }, true)));

                // The label action is added once per item. After a call takes PrizePoolAction's
                // reveal branch, the label is Active, and later calls take the plain branch.
                if (PrizePoolBlock.Item != null)
                {
                    actions.Add(new SeriesAction(
                         PrizePoolAction(),
                         new FuncIntervalAction(() =>
                         {
                             PrizePoolBlock.ForceSetPosition = false;
                         }, true))
                    );
                }
                // Set while building, after the move and state choices above were made from the
                // earlier status.
                itemGroup.Status = ItemStatus.Active;
            }

            return actions.Build();
        }

        /// <summary>
        /// The hero rests in idle; a monster rests in static followed by its type id, for example
        /// static3.
        /// </summary>
        protected virtual string GetItemIdleState(ClashBattleBlockItem activeItem)
        {
            if (activeItem.Type == (int)PositionType.Hero)
            {
                return "idle";
            }
            return $"static{activeItem.Type}";
        }

        protected virtual AbstractIntervalAction HeroAnimationDuringMoving(ClashBattleBlockItem activeItem)
        {
            var actions = ParallelActionBuilder.CreateActionBuilder();

            // Plays win_moving only for the hero moving at least 4 slots toward lower indices;
            // otherwise the action is empty. Example: a move from slot 6 to slot 2 qualifies, a
            // move from 5 to 2 does not.
            if (activeItem.Type == (int)PositionType.Hero && activeItem.PositionId - activeItem.FinishPositionId >= 4)
            {
                actions.Add(new WaitAndChangeStateAction("win_moving", "idle", activeItem.Item));
            }
                        
            return actions.Build();
        }
        
        /// <summary>
        /// Hook run before each item's move in MoveToCorrectPosition; here it adds no delay.
        /// </summary>
        protected virtual AbstractIntervalAction DelayForHeroMovingAnimation(ClashBattleBlockItem activeItem)
        {
            return new EmptyIntervalAction(0);
        }

        private AbstractIntervalAction GetChangeStateAddItemAction(ClashBattleBlockItem activeItem)
        {
            if (activeItem.ForceSetPosition && activeItem.Status == ItemStatus.Showing)
            {
                return new ChangeStateAction((GetItemIdleState(activeItem)), () => activeItem.Item.StateMachine);
            }
            return new EmptyIntervalAction(0);
        }

        private AbstractIntervalAction GetMoveAddItemAction(ClashBattleBlockItem activeItem)
        {
            AbstractIntervalAction moveAction;
            if (activeItem.ForceSetPosition && activeItem.Status == ItemStatus.Inactive)
            {
                moveAction = new DelayAction(500);
            }
            else
            {
                moveAction = new MoveAction(activeItem.Item, _itemsPositions[activeItem.FinishPositionId].TransformModel.WorldTransform.Position, 500);
            }
            return moveAction;
        }

        /// <summary>
        /// When the group has items there are two paths. An inactive, unflagged label fades out
        /// while moving to the centre, gets the formatted prize text, appears and becomes Active.
        /// Any other label waits 500 ms, updates its text and appears. An empty group gets an empty
        /// sequence.
        /// </summary>
        private AbstractIntervalAction PrizePoolAction()
        {
            var actions = SeriesActionBuilder.CreateActionBuilder();

            if (PrizePoolBlock.Status == ItemStatus.Inactive && BattleBlocks.Count >= 1 && !PrizePoolBlock.ForceSetPosition)
            {
                actions.Add(new ParallelInterval(
                       new ChangeStateAction("disappear", () => PrizePoolBlock.Item.StateMachine),
                       new MoveAction(PrizePoolBlock.Item, CalculatePrizePoolFinishPosition(), 500)));

                actions.Add(new ChangeTextAction(_formatter.Format(PrizePoolValue), () => PrizePoolBlock.TextBlock));
                actions.Add(new ChangeStateAction("appear", () => PrizePoolBlock.Item.StateMachine));

                PrizePoolBlock.Status = ItemStatus.Active;
            }
            else if (BattleBlocks.Count != 0)
            {
                actions.Add(new DelayAction(500));
                actions.Add(new ChangeTextAction(_formatter.Format(PrizePoolValue), () => PrizePoolBlock.TextBlock));
                actions.Add(new ChangeStateAction("appear", () => PrizePoolBlock.Item.StateMachine));
            }

            // Cleared while building, not when the sequence plays; the closure in AddItemAction
            // clears it again at play time.
            PrizePoolBlock.ForceSetPosition = false;

            return actions.Build();
        }

        /// <summary>
        /// The label spans from the first item's target slot to the last item's. Its slots and
        /// status change only when that span differs, and while the label is still flagged from
        /// AddItem it is placed at the centre immediately instead of animated.
        /// </summary>
        private void UpdatePrizePoolParams()
        {
            var prizePoolPosition = BattleBlocks[0].FinishPositionId;
            var prizePoolFinishPosition = BattleBlocks.Count > 1 ? BattleBlocks[BattleBlocks.Count - 1].FinishPositionId : prizePoolPosition;

            if (PrizePoolBlock.PositionId != prizePoolPosition || PrizePoolBlock.FinishPositionId != prizePoolFinishPosition)
            {
                PrizePoolBlock.PositionId = prizePoolPosition;
                PrizePoolBlock.FinishPositionId = prizePoolFinishPosition;
                PrizePoolBlock.Status = ItemStatus.Showing;

                if (PrizePoolBlock.ForceSetPosition)
                {
                    PrizePoolBlock.Item.TransformModel.Position = CalculatePrizePoolFinishPosition();
                }
            }
        }

        private Vector2D CalculatePrizePoolFinishPosition()
        {
            var firstBlockItemPosition = _itemsPositions[PrizePoolBlock.PositionId].TransformModel.WorldTransform.Position;
            var lastBlockItemPosition = _itemsPositions[PrizePoolBlock.FinishPositionId].TransformModel.WorldTransform.Position;

            // Midpoint of the two slots' world positions. Example: y values of 100 and 40 give 100
            // - 60 * 0.5 = 70.
            return firstBlockItemPosition - (firstBlockItemPosition - lastBlockItemPosition) * 0.5f;
        }
    }
}
