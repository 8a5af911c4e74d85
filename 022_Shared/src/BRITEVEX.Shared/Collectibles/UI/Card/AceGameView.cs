/*
 * Runs a four-slot spinning reel mini game for card prizes, then counts up the reward.
 * PreparePrizes loads one image node per wedge, InitializeView fills the slots and hooks scene
 * events, and the spin container's state machine then calls UpdateHolder and ClearHolder through
 * named events while a shared queue picks the next image. The spin ends only once SpinResult has
 * stored a result and the scene has reported MinimumLoopReached, in either order. A FadeOutCard
 * event from the final animation starts the reward counter, and the collect button passes the play
 * model to CloseButtonClicked.
 */
namespace BRITEVEX.Shared.Collectibles.UI.Card
{
    using Cards.API;
    using Core;
    using Core.Utils;
    using ContentSystem.Scenes;

    using Linq.Extras;

    using Evtero;
    using Evtero.Content;
    using Evtero.Ext;
    using Evtero.Ext.Utils;
    using Evtero.Scene.V3;
    using Evtero.Scene.V3.Widgets;

    using SYDENOR.Common;
    using SYDENOR.Common.Network;

    using SYDENOR.Common.Analytics;
    using SYDENOR.Common.Analytics.API.Actions;
    using SYDENOR.Common.UI.CollectibleCards;
    using SYDENOR.Common.UI.Controls.V3;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.View;

    using BRITEVEX.SlotoCards.API.Model;
    using EventFilters;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using XLog;
    using BRITEVEX.TextResources;
    using static SYDENOR.Common.Analytics.API.Actions.AceMiniGameViewAction;
    using SYDENOR.Common.UI.Controls.V3.Factories;
    using TaskUtils = global::Core.Utils.TaskUtils;

    [SceneResource("Collectibles/BigCard/sceneAceMiniGame.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public partial class AceGameView : UIControlV3
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("AceGameView");

        private readonly UIFactory _uiFactory;
        private readonly WebImageLoader _webImageLoader;

        /// <summary>
        /// Images waiting to enter reel slots, one taken per slot update. UpdateQueue refills it
        /// only when it is empty, and UpdateFinishQueue replaces its contents.
        /// </summary>
        private readonly Queue<WebImageNode> _prizesPool = new Queue<WebImageNode>();
        /// <summary>
        /// One image node per wedge id, created in LoadImages. The same node moves between slots
        /// rather than being copied, so an image can show in only one slot at a time.
        /// </summary>
        private readonly Dictionary<int, WebImageNode> _imageNodes = new Dictionary<int, WebImageNode>();
        /// <summary>
        /// The four reel slots in Item_1 to Item_4 order, filled in that order by InitReel.
        /// </summary>
        private readonly ContainerNode[] _holders;

        /// <summary>
        /// The reward counter runs from AnimateWinAmountStartFrom up to the final amount over this
        /// many milliseconds.
        /// </summary>
        private const int CountAnimationDurationMs = 3000;
        private const int AnimateWinAmountStartFrom = 0;

        private AceMiniGamePreviewModel _aceGamePreviewModel = AceMiniGamePreviewModel.Empty;
        private AceMiniGamePlayModel _aceGamePlayModel = AceMiniGamePlayModel.Empty;
        private AceGameWedgeModel _winWedgeModel = AceGameWedgeModel.Empty;

        /// <summary>
        /// Set by the scene's MinimumLoopReached event. CheckResultStatements needs this flag and a
        /// non-empty play model before it ends the spin.
        /// </summary>
        private bool _minLoopReached;
        /// <summary>
        /// Wedge id of the image placed most recently. It stays -1 until the first placement, so
        /// the first refill can start with any key.
        /// </summary>
        private int _lastShownWedgeId = -1;
        /// <summary>
        /// Passed to string.Format with the formatted count as its only argument.
        /// </summary>
        private string _counterTextPattern = string.Empty;

        /// <summary>
        /// Truncated reward. StopCounterIfExist writes it straight to the text when the counter is
        /// cut short.
        /// </summary>
        private long _counterFinalAmount;
        private Animator _counterAnimator;        

        public event Action CardFadeOut = () => { };
        public event Action<AceMiniGamePlayModel> CloseButtonClicked = a => { };

        /// <summary>
        /// Building _holders relies on the _item fields already being bound by InitializeComponents
        /// when this body runs.
        /// </summary>
        public AceGameView(ContainerNode rootNode, IHierarchicContentManager contentManager, WebImageLoader webImageLoader, UIFactory uiFactory) : base(rootNode, contentManager)
        {
            _webImageLoader = webImageLoader;
            _uiFactory = uiFactory;
            _holders = new[] { _item_1, _item_2, _item_3, _item_4 };
            _collectBtn.Clicked += OnCollectClicked;
        }

        /// <summary>
        /// Keeps the preview model, which SpinResult later uses to find the win wedge, and awaits
        /// LoadImages. The result is false if any wedge image failed to load.
        /// </summary>
        public async Task<bool> PreparePrizes(AceMiniGamePreviewModel aceGamePreviewModel)
        {
            _aceGamePreviewModel = aceGamePreviewModel;

            var isLoaded = await LoadImages();
            if (!isLoaded)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// InitReel dequeues from a pool built out of _imageNodes, so a successful PreparePrizes
        /// has to come first.
        /// </summary>
        public void InitializeView()
        {
            InitReel();
            InitEvents();
        }

        public AceMiniGamePreviewModel AceGamePreviewModel => _aceGamePreviewModel;

        /// <summary>
        /// The reel keeps looping until CheckResultStatements posts EndSpinAnimation.
        /// </summary>
        public void SpinStarted()
        {
            Log.Info("Ace Game spin started");

            AceUltPrizeTooltip_FadeOut();
            SpinContainer_LoopSpinAnimation();
            ReelSound_Play();
        }

        public void SpinResult(AceMiniGamePlayModel aceGamePlayModel)
        {
            Log.Info("Ace Game spin result");

            _aceGamePlayModel = aceGamePlayModel;
            // This call ends the spin if the minimum loop was already reached; if not,
            // OnMinLoopReached ends it later. The returned task is not awaited.
            CheckResultStatements();

            var wedge = _aceGamePreviewModel.Wedges.FirstOrDefault(w => w.WedgeId == _aceGamePlayModel.WinWedgeId);
            // Falling back to Empty avoids a null model; OnLastRoundStarted reads its WedgeId.
            _winWedgeModel = wedge ?? AceGameWedgeModel.Empty;
            if (_winWedgeModel != AceGameWedgeModel.Empty)
            {
                // A separate node for the final display, so the reel's shared node for this wedge
                // stays in the spin.
                var spriteRef = new WebImageNode(Game, _webImageLoader, true) { Url = _winWedgeModel.IconUrl };
                _winItem.AddChild(spriteRef);
            }
            else
            {
                Log.Error("Fail to set Ace Game result, _winWedgeModel is Empty!");
            }
        }

        public Task ShowFinishAnimation()
        {
            MiniGameContainer_ShowMiniGameFadeOut();
            _collectBtn.Disabled = true;

            // The 0.01 threshold treats near-zero doubles as no coins. For example, 0.005 skips
            // the coin animation and returns an already completed task.
            return _aceGamePlayModel.CoinsReward > 0.01 ? ShowCoinsAnimation() : TaskUtils.CompletedTask;
        }

        private async Task<bool> LoadImages()
        {
            var imageLoadedTasks = new Task<bool>[_aceGamePreviewModel.Wedges.Length];
            for (var i = 0; i < imageLoadedTasks.Length; i++)
            {
                var wedgeModel = _aceGamePreviewModel.Wedges[i];
                // Each task completes when the node's Loaded event reports success or failure.
                var taskCompletionSource = new TaskCompletionSource<bool>();
                var imageNode = new WebImageNode(Game, _webImageLoader, true);
                // The handler is attached before Url is set, so a load that finishes during the
                // setter is still seen. TrySetResult ignores any repeated Loaded calls.
                imageNode.Loaded += result =>
                    {
                        taskCompletionSource.TrySetResult(result);
                    };
                imageNode.Url = wedgeModel.IconUrl;
                imageLoadedTasks[i] = taskCompletionSource.Task;
                // A duplicate WedgeId replaces the earlier node in the map, though that node's
                // task is still awaited.
                _imageNodes[wedgeModel.WedgeId] = imageNode;
            }

            // With zero wedges, WhenAll completes at once and the method returns true with no
            // nodes.
            await Task.WhenAll(imageLoadedTasks);

            if (imageLoadedTasks.Any(t => !t.Result))
            {
                Log.Error("Failed to load image for Ace Game prize!");
                // One failed image discards every node, so the reel never runs with only some of
                // its images.
                _imageNodes.Values.DisposeAll();
                return false;
            }

            SetImagesSizes();
            return true;
        }

        private void SetImagesSizes()
        {
            foreach (var imageNode in _imageNodes.Values)
            {
                var spriteRef = imageNode.SpriteReferenceNode;
                // Each sprite keeps its position but takes Item_1's size and is stretched to fit,
                // so all slots show images at one size.
                spriteRef.BoundingRect = new Rectangle(spriteRef.BoundingRect.Position(), _item_1.BoundingRect.Size());
                spriteRef.SpriteRenderer.Size = spriteRef.BoundingRect.Size();
                spriteRef.NormalSpriteRenderer.StretchMode = Evtero.Renderers.StretchMode.Stretch;
            }
        }

        private void InitReel()
        {
            foreach (var holder in _holders)
            {
                UpdateHolder(holder);
            }
        }

        private void AddSpriteToHolder(ContainerNode holder)
        {
            // Dequeue throws on an empty queue. Callers fill the queue first through UpdateQueue
            // or UpdateFinishQueue.
            var sprite = _prizesPool.Dequeue().SpriteReferenceNode;
            if (sprite.Parent != null)
            {
                // KeepComponentState detaches the node without destroying it, so it can be placed
                // again later.
                sprite.Parent.RemoveChild(sprite, removalMode: Evtero.Components.ComponentRemoveMode.KeepComponentState); //remove it from a previously assigned holder
            }
            if (holder.Children.Count > 0)
            {
                // Emptying the slot first keeps at most one image in each slot.
                holder.RemoveAllChildren(Evtero.Components.ComponentRemoveMode.KeepComponentState);
            }
            holder.AddChild(sprite);
            // Finds which wedge owns the sprite by searching the map. The next refill uses this id
            // so its first image differs from the one just shown.
            _lastShownWedgeId = _imageNodes.FirstOrDefault(item => item.Value.SpriteReferenceNode == sprite).Key;
        }

        private void InitEvents()
        {
            // The spin container's state machine raises these names as the reel moves. Each Show
            // event puts the next image in a slot, and each Hide event empties the slot.
            _spinContainer.EventFilters.Add(new EventFilterByEventName("ShowItem_1", () => UpdateHolder(_item_1)));
            _spinContainer.EventFilters.Add(new EventFilterByEventName("ShowItem_2", () => UpdateHolder(_item_2)));
            _spinContainer.EventFilters.Add(new EventFilterByEventName("ShowItem_3", () => UpdateHolder(_item_3)));
            _spinContainer.EventFilters.Add(new EventFilterByEventName("ShowItem_4", () => UpdateHolder(_item_4)));
            _spinContainer.EventFilters.Add(new EventFilterByEventName("HideItem_1", () => ClearHolder(_item_1)));
            _spinContainer.EventFilters.Add(new EventFilterByEventName("HideItem_2", () => ClearHolder(_item_2)));
            _spinContainer.EventFilters.Add(new EventFilterByEventName("HideItem_3", () => ClearHolder(_item_3)));
            _spinContainer.EventFilters.Add(new EventFilterByEventName("HideItem_4", () => ClearHolder(_item_4)));
            _spinContainer.EventFilters.Add(new EventFilterByEventName("MinimumLoopReached", () => OnMinLoopReached()));
            // LastRoundItem_1 replaces the random sequence with the finishing sequence that
            // contains the win image.
            _spinContainer.EventFilters.Add(new EventFilterByEventName("LastRoundItem_1", () => OnLastRoundStarted()));
            // This event comes from the final animation container, not the spin container.
            _finalAnimationContainer.EventFilters.Add(new EventFilterByEventName("FadeOutCard", () => OnFadeOutCard()));
        }

        private void ClearHolder(ContainerNode item)
        {
            if (item.Children.Count > 0)
            {
                item.RemoveAllChildren(Evtero.Components.ComponentRemoveMode.KeepComponentState);
            }
        }

        private void UpdateHolder(ContainerNode item)
        {
            // Refilling before the dequeue means AddSpriteToHolder never sees an empty pool.
            UpdateQueue(_lastShownWedgeId);
            AddSpriteToHolder(item);
        }

        private void OnLastRoundStarted()
        {
            UpdateFinishQueue(_lastShownWedgeId, _winWedgeModel.WedgeId);
            // The first queued image goes into Item_1 at once. Second, third, win and fourth are
            // left for the next four slot updates, because UpdateQueue leaves a non-empty pool
            // alone.
            AddSpriteToHolder(_item_1);
        }

        private void OnFadeOutCard()
        {
            CardFadeOut();

            _winTitleTxt.TextLineRenderer.Text = _aceGamePlayModel.PopupTittle;

            // Coins take precedence. Club points are counted only when coins are 0.01 or less, and
            // if neither reward is above 0.01 no counter runs.
            if (_aceGamePlayModel.CoinsReward > 0.01)
            {
                // Not awaited, so the counter keeps running after this handler returns.
                ShowCounting(_aceGamePlayModel.CoinsReward, AppResources.CollectiblesAceGameViewPrizeCoins);
            }
            else if (_aceGamePlayModel.ClubPointsReward > 0.01)
            {
                ShowCounting(_aceGamePlayModel.ClubPointsReward, AppResources.CollectiblesAceGameViewPrizeClubPoints);
            }
        }

        private async Task ShowCounting(double rewardValue, string text)
        {
            _counterTextPattern = text;
            // The cast truncates; for example, 1250.9 becomes 1250.
            _counterFinalAmount = (long)rewardValue;

            // Disposes any earlier animator so that only one counter writes to _amountTxt.
            _counterAnimator?.Dispose();
            _counterAnimator = new Animator(_amountTxt.GetFramePulse());
            // The using block disposes the animator when the interpolation ends. The field keeps a
            // reference so StopCounterIfExist can cut the count short.
            using (_counterAnimator)
            {
                await _counterAnimator.LinearInterpolationAsync(CountAnimationDurationMs, AnimateWinAmountStartFrom, _counterFinalAmount, SetCounterText);
            }
        }

        private void SetCounterText(long reward)
        {
            _amountTxt.TextLineRenderer.Text = string.Format(_counterTextPattern, reward.ToCommaSeparatedString());
        }

        /// <summary>
        /// Example: with wedges 1, 2 and 3 and last shown 1, the first key other than 1 in
        /// dictionary order (say 2) goes first, then 1 and 3 in random order. The last shown image
        /// can still come second.
        /// </summary>
        private void UpdateQueue(int notFirstId)
        {
            if (_prizesPool.Count == 0) //we don't want to interrupt current spin process if pool is not empty
            {
                // Needs a key different from notFirstId, or First throws.
                var notFirstWebImageId = _imageNodes.Keys.First(wedgeId => wedgeId != notFirstId);
                var firstNode = _imageNodes[notFirstWebImageId];
                _prizesPool.Enqueue(firstNode);
                var restNodes = _imageNodes.Values.Where(imageNode => imageNode != firstNode).ToArray();
                restNodes.Shuffle(Game.Random);
                foreach (var node in restNodes)
                {
                    _prizesPool.Enqueue(node);
                }
            }
        }

        private void UpdateFinishQueue(int notFirstId, int winId)
        {
            // Drops whatever is left in the pool so the finishing sequence starts with the very
            // next dequeue.
            _prizesPool.Clear();

            var notFirstWebImageId = _imageNodes.Keys.First(wedgeId => wedgeId != notFirstId);
            var firstNode = _imageNodes[notFirstWebImageId];
            var winNode = _imageNodes[winId];

            // Each pick excludes its neighbour, so no two consecutive entries match. First differs
            // from the last shown image, second from first, third from both second and win, and
            // fourth from win. The win node can also appear as second.
            var filteredNodes = _imageNodes.Values.Where(node => node != firstNode).ToArray();
            filteredNodes.Shuffle(Game.Random);
            var secondNode = filteredNodes.FirstOrDefault();

            var restNodes = _imageNodes.Values.Where(node => node != secondNode && node != winNode).ToArray();
            restNodes.Shuffle(Game.Random);
            var thirdNode = restNodes.FirstOrDefault();

            var restNodes2 = _imageNodes.Values.Where(node => node != thirdNode && node != winNode).ToArray();
            restNodes2.Shuffle(Game.Random);
            var fourthNode = restNodes2.FirstOrDefault();

            // Example: wedges A, B, C and D, last shown A, win C. First is B, second is random
            // from A, C and D (say D), third is random from A and B, and fourth is random from
            // everything except third and C.
            _prizesPool.Enqueue(firstNode);
            _prizesPool.Enqueue(secondNode);
            _prizesPool.Enqueue(thirdNode);
            _prizesPool.Enqueue(winNode);
            _prizesPool.Enqueue(fourthNode);
        }

        private void OnMinLoopReached()
        {
            // MinimumLoopReached may arrive before or after SpinResult.
            _minLoopReached = true;
            CheckResultStatements();
        }

        /// <summary>
        /// Called from both SpinResult and OnMinLoopReached, so whichever comes second ends the
        /// spin. The model check compares against the Empty instance by reference.
        /// </summary>
        private async Task CheckResultStatements()
        {
            if (_aceGamePlayModel != AceMiniGamePlayModel.Empty && _minLoopReached)
            {
                Log.Info("Show Ace Game finish animation");

                // The reel sound stops only after the end-spin event has been handled.
                await _spinContainer.PostStateMachineEventAsync("EndSpinAnimation");
                ReelSound_Off();
            }
        }

        private void OnCollectClicked()
        {
            Log.Info("Ace Game collect clicked");

            // If the count is still running, the text jumps to the final amount.
            StopCounterIfExist();
            _collectBtn.Disabled = true;

            FinishingSound_Off();
            // Subscribers get AceMiniGamePlayModel.Empty if SpinResult never ran.
            CloseButtonClicked(_aceGamePlayModel);
        }

        private void StopCounterIfExist()
        {
            if (_counterAnimator != null)
            {
                _counterAnimator.Dispose();
                SetCounterText(_counterFinalAmount);
            }
        }

        private async Task ShowCoinsAnimation()
        {
            // A new animation is created on each call and disposed once it has played.
            var coinsAnimation = _uiFactory.CreateAndInitialize<AceGameCoinsAnimation>();
            AddChild(coinsAnimation);
            await coinsAnimation.PlayCoinsAnimation();
            RemoveChild(coinsAnimation, Evtero.Components.ComponentRemoveMode.DisposeComponent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes each sprite node, then the image nodes themselves, then any counter
                // animator.
                foreach (var imageNode in _imageNodes.Values)
                {
                    imageNode.SpriteReferenceNode.DisposeIfNotNull();
                }
                _imageNodes.Values.DisposeAll();
                _counterAnimator?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
