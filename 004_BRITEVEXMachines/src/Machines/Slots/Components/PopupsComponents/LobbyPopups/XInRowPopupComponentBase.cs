/*
 * Shared flow for the n-in-a-row popup after a spin. HandleEvent skips the spin when free spins or
 * big wins are set to be hidden, then asks the subclass's GetIconId for an icon. A found icon goes
 * either to an in-game notification or to a sharing popup, chosen by a segment flag. Both paths
 * build a sprite at the size measured in OnInitialize and dispose it after showing, and a
 * successful showing leads to ShareResult dispatching a share event.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Core;
using Core.Utils;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.GameSharing.API.Model;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.InGameNotifications.API.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Info;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups.NInRow;
using SM.ReelsEngine;
using SM.Segmentation.API;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.TextResources;
using XLog;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups
{
    public abstract class XInRowPopupComponentBase : SlotComponentBase, IEventHandler
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("XInRowPopupComponent");
        protected const int NonSingleIconsIdOffset = 32;

        /// <summary>
        /// Carries the chosen icon along the show path: Index is the icon id, Count is the number
        /// of matching icons used in the title, Size is the sprite size, and the sprite is built
        /// just before showing.
        /// </summary>
        public class PopupIconInfo
        {
            /// <summary>
            /// Means no icon. HandleEvent compares by reference because this class defines no
            /// equality, so GetIconId must return this instance itself.
            /// </summary>
            public static readonly PopupIconInfo Empty = new PopupIconInfo
            {
                Index = -1
            };
            public int Index;
            public int Count;
            public Size Size;
            private IconsSceneObject _spriteNode;
            public IconsSceneObject Sprite {
                get {
                    return _spriteNode;
                }
                set {
                    _spriteNode = value; 
                }
            }
            
            public IconsSceneObject SpriteNode 
            {
                get {
                    return _spriteNode;
                }
            }
        }

        /// <summary>
        /// The constructor sets both flags to true, so the popup shows during free spins and on big
        /// wins unless they are cleared.
        /// </summary>
        public bool ShowDuringFreeSpins;
        public bool ShowOnBigWins;
        /// <summary>
        /// Icon ids excluded in addition to wilds; null excludes only wilds.
        /// </summary>
        public int[] DontShowForIcons;
        
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly CommandFactory _commandFactory;
        private readonly IFeatureProvider _featureProvider;
        private readonly IInGameNotificationsRepositoryProducer _inGameNotificationsRepository;
        private readonly GenericCommandProxy _commandProxy;
        /// <summary>
        /// Default icon size, measured in OnInitialize; until then GetIconSize returns the default
        /// Size value.
        /// </summary>
        private Size _iconSize;
        
        /// <summary>
        /// Set once a popup closes with the Sharing result; after that, ShowPopup returns false
        /// without showing anything.
        /// </summary>
        private bool _popupHasBeenCanceled;
        public bool PopupHasBeenCanceled
        {
            get { return _popupHasBeenCanceled; }
        }

        protected XInRowPopupComponentBase(UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory,
            CommandFactory commandFactory,
            IFeatureProvider featureProvider,
            IInGameNotificationsRepositoryProducer inGameNotificationsRepository,
            GenericCommandProxy commandProxy)
        {
            _uiFactory = uiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _commandFactory = commandFactory;
            _featureProvider = featureProvider;
            _inGameNotificationsRepository = inGameNotificationsRepository;
            _commandProxy = commandProxy;
            ShowDuringFreeSpins = true;
            ShowOnBigWins = true;
        }

        public virtual Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            // A hidden spin ends here with a completed task, before any icon lookup.
            if (HideDuringFreeSpins() || HideDuringBigWins(current.WinType))
            {
                return TaskUtils.CompletedTask;
            }

            var icon = GetIconId(current);
            if (icon != PopupIconInfo.Empty)
            {
                return ShowViewAndShare(current, icon);
            }

            return TaskUtils.CompletedTask;
        }

        public abstract PopupIconInfo GetIconId(SpinResponseEx response);

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Measures the default icon size once, from the bounding rect of the slot_start node
            // in the root scene.
            _iconSize = GameEnvironment.RootScene
                .BfSearch("slot_start")
                .BoundingRect.Size;
        }

        protected virtual void CollectAdditionalInfo(SpinResponseEx response) { }

        protected virtual async Task<bool> ShowViewAndShare(SpinResponseEx spinResponce, PopupIconInfo iconInfo)
        {
            // A segment flag, read on each call, selects the notification path over the popup
            // path.
            bool showInGameNotificationsEnabled = 
                this._featureProvider.IsSegmentIdEnabled((GameFeature)549);
            try
            {
                if (showInGameNotificationsEnabled)
                {
                    ShowAndShareCommon((icon) => ShowNotification(icon),
                                    spinResponce,
                                    iconInfo);
                    return false;
                }
                await ShowAndShareCommon((icon) => ShowPopup(icon),
                                    spinResponce,
                                    iconInfo);
            }
            catch (NullReferenceException e)
            {
                // Only NullReferenceException is caught and logged with the index and count; other
                // exceptions reach the caller.
                Log.Error($"XinRow show or share failed! Icon index: {iconInfo.Index}, count: {iconInfo.Count}", e);
            }

            return false;
        }

        /// <summary>
        /// Builds an NInRowSharing from the icon count, using the share token that
        /// ResolveEventDueToRows chooses for that count. It dispatches the sharing together with a
        /// completion source and the AfterXInRow reminder trigger.
        /// </summary>
        protected virtual Task ShareResult(double winAmount, int index, int rows, ShareTokenProvider shareTokens)
        {
            var sharing = new NInRowSharing(
                rows,
                shareTokens.GetShareTokenForEvent(NInRowSharing.ResolveEventDueToRows(rows)));

            var source = new TaskCompletionSource<ShareResult>();
            var e = new SlotShareEvent(
                    source,
                    sharing,
                    RegistrationReminders.API.Model.RegistrationReminderTriggers.AfterXInRow);

            GameEnvironment.SlotEventDispatcher.Dispatch(e);
            // This task completes only when a handler of the dispatched event completes the
            // source.
            return source.Task;
        }

        protected virtual NInRowPopup CreatePopup(PopupIconInfo info)
        {
            return _uiFactory.CreateAndInitialize<NInRowPopup>()
                             .WithIcon(info.SpriteNode, true)
                             .WithCountInTitle(info.Count);
        }

        protected virtual Size GetIconSize()
        {
            return _iconSize;
        }

        /// <summary>
        /// An id qualifies unless it is a wild or is listed in DontShowForIcons. Example with wilds
        /// {10} and DontShowForIcons {3}: 10 and 3 are rejected, and 5 is accepted.
        /// </summary>
        protected virtual bool IsIdCorrect(int id, SlotParams slotParams, int[] drawIds)
        {
            var result = !slotParams.WildIcons.Contains(id);
            if (result && DontShowForIcons != null)
            {
                result = Array.IndexOf(DontShowForIcons, id) == -1;
            }

            return result;
        }

        /// <summary>
        /// Turns a flat position index into a reel line through ReelsProbe and the game's
        /// ReelConfig, then reads viewReels[X][Y].
        /// </summary>
        protected int ToIconDrawId(System.Collections.Generic.List<System.Collections.Generic.List<int>> viewReels, int index)
        {
            var reelLine = ReelsProbe.GetReelLine(index, GameEnvironment.ReelConfig);
            return viewReels[reelLine.X][reelLine.Y];
        }

        /// <summary>
        /// Wraps the icon model's icon in a scene object of the given size. It returns null when
        /// the model has no such icon, and both show paths treat that as a cancelled showing.
        /// </summary>
        protected virtual IconsSceneObject GetIconSprite(int iconId, Size size)
        {
            var source = GameEnvironment.IconModel.Icon(0, iconId, false);
            if (source == null)
            {
                return null;
            }
            var drawableIconInfo = new IconsSceneObject(source.Game)
            {
                BoundingRect = new Rectangle(size),
                DrawableIcons = {new IconsInfo {Icon = source}}
            };
            return drawableIconInfo;
        }

        /// <summary>
        /// Shares only when the show step reports success, so a failed or declined showing shares
        /// nothing.
        /// </summary>
        protected virtual async Task ShowAndShareCommon(Func<PopupIconInfo, Task<bool>> showViewAction, SpinResponseEx spinResponce, PopupIconInfo iconInfo)
        {
            bool isSucceeded = await showViewAction(iconInfo);

            if (isSucceeded)
                await ShareResult(spinResponce.WinAmount, iconInfo.Index, iconInfo.Count, spinResponce.ShareTokens);
        }

        /// <summary>
        /// Fills in the default size when none was set, then builds, stores and initializes the
        /// sprite on iconInfo. Returns null when the icon is missing.
        /// </summary>
        private ContainerNode GetIconAsContainerNode(PopupIconInfo iconInfo)
        {
            if (iconInfo.Size.Equals(Size.Empty))
            {
                iconInfo.Size = GetIconSize();
            }

            var iconSprite = GetIconSprite(iconInfo.Index, iconInfo.Size);
            if (iconSprite == null)
            {
                return null;
            }

            iconInfo.Sprite = iconSprite;
            iconInfo.SpriteNode.BoundingRect = iconInfo.Sprite.BoundingRect;
            iconInfo.SpriteNode.Initialize();

            return iconInfo.SpriteNode;
        }

        private bool HideDuringFreeSpins()
        {
            return !ShowDuringFreeSpins
                && GameEnvironment.SlotState.IsFreespins;
        }

        /// <summary>
        /// Any WinType other than Non hides the popup while ShowOnBigWins is off.
        /// </summary>
        private bool HideDuringBigWins(WinType currentWinType)
        {
            return !ShowOnBigWins && currentWinType != WinType.Non;
        }
        

        /// <summary>
        /// Queues a SymbolPays notification titled with the icon count, waits for the repository's
        /// outcome and then disposes the icon. Returns true only when the outcome is Displayed.
        /// </summary>
        private async Task<bool> ShowNotification(PopupIconInfo iconInfo)
        {
            var iconNode = GetIconAsContainerNode(iconInfo);
            if (iconNode == null)
            {
                Log.Error("Required reel icon doesn't exists. Notification showing has been canceled.");
                return false;
            }

            var notificationModel = new InGameNotificationModel
            {
                IconNode = iconNode,
                Type = InGameNotificationType.SymbolPays,
                Title = string.Format(AppResources.BtnName_NOfAKind, iconInfo.Count)
            };
            
            var result = await this._inGameNotificationsRepository.AddToQueueAndWait(notificationModel);
            DisposeIcon(iconInfo);
            
            return (result == InGameNotificationResult.Displayed);
        }
        
        /// <summary>
        /// Returns true only when the popup completed with a result other than Sharing, and only
        /// that lets ShowAndShareCommon run ShareResult.
        /// </summary>
        private async Task<bool> ShowPopup(PopupIconInfo iconInfo) 
        {
            if(_popupHasBeenCanceled)
                return false;

            try
            {
                if (iconInfo.Size.Equals(Size.Empty))
                {
                    iconInfo.Size = GetIconSize();
                }

                var iconSprite = GetIconSprite(iconInfo.Index, iconInfo.Size);
                if (iconSprite == null)
                {
                    Log.Error("Required reel icon doesn't exists. Popup showing has been canceled.");
                    return false;
                }

                iconInfo.Sprite = iconSprite;
                var showingResult = await ShowPopupView(iconInfo);
                DisposeIcon(iconInfo);

                // A popup that did not complete counts as a failed showing.
                if (!showingResult.IsCompleted) 
                    return false;
                
                _popupHasBeenCanceled = showingResult.Result == SharingPopupResult.Sharing;
                return !_popupHasBeenCanceled;
            }
            finally
            {
                DisposeIcon(iconInfo);
            }
        }

        private Task<OperationResult<SharingPopupResult>> ShowPopupView(PopupIconInfo iconInfo)
        {
            // CreatePopup is passed as a factory and runs inside CreateAndShowPopup, which also
            // uses the loading overlay factory.
            return this.CreateAndShowPopup<SharingPopupResult, AbstractNode>
                       (this._loadingOverlayFactory, () => CreatePopup(iconInfo));
        }

        /// <summary>
        /// Clears the drawable icons before disposing the node, and does nothing when no sprite was
        /// set.
        /// </summary>
        private void DisposeIcon(PopupIconInfo iconInfo)
        {
            if (iconInfo.Sprite != null)
            {
                iconInfo.Sprite.DrawableIcons.Clear();
                iconInfo.SpriteNode.DisposeIfNotNull();
            }   
        }
    }
}
