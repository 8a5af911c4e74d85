/*
 * Shows a resource node as a modal popup inside a locked view context and reports the outcome on
 * the event bus. InitExt must supply the view context before Exec runs. Exec wraps the node in a
 * new ContainerNode root inside a ConfigPopup and presets the share checkbox. It then ends the
 * animation step before awaiting the modal, so the animation chain continues while the popup is
 * open. The result goes to EndOpenArtExec, which sends cancellations to IsCancel. A bus
 * subscription made in the constructor sets a flag that IsCancel reads.
 */
using Core;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.SlotEngine.Managers;
using BRITEVEX.Machines.Settings;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class OpenArtExec : BaseExec
    {
        /// <summary>
        /// The event name used when none is configured.
        /// </summary>
        public const string DefaultEventName = "FinishFSAnims";
        private readonly string _condition;
        private readonly string _resId;
        private IViewContext _viewContext;
        private readonly IEventBusService _eventBus;
        private System.IDisposable _eventBusSub; 
        private readonly MachinePopupSharingSettings _machinePopupSharingSettings;
        private readonly bool _isShare;
        private readonly bool _isBackToLobby;
        private readonly string _eventName;
        private readonly string _onCancel;
        private readonly bool _ignoreEsc;
        private bool _isBackToLobbyButton;


        public OpenArtExec(string condition, string resId, bool isShare, string eventName, string onCancel, bool ignoreEsc,
                            IEventBusService eventBus, MachinePopupSharingSettings machinePopupSharingSettings, bool isBackToLobby = false)
            : base(null)
        {
            _condition = condition;
            _resId = resId;
            _isShare = isShare;
            _eventBus = eventBus;
            _machinePopupSharingSettings = machinePopupSharingSettings;
            _eventName = string.IsNullOrWhiteSpace(eventName) ? DefaultEventName : eventName;
            _onCancel = onCancel;
            _ignoreEsc = ignoreEsc;
            _isBackToLobby = isBackToLobby;
            // The flag is set to true when a BackToLobby event arrives, and nothing in this class
            // resets it.
            _eventBusSub = _eventBus.SubscribeSimple("General","BackToLobby", () => { _isBackToLobbyButton = true;});
        }

        /// <summary>
        /// As async void, the caller returns at the first await, and completion is reported only
        /// through context.Ended.
        /// </summary>
        public override async void Exec(AnimationContext context)
        {
            var conditionResult = _condition.GetCondition(context.Message);
            if (!conditionResult)
            {
                context.Ended();
                return;
            }

            base.Exec(context);
            // _viewContext is null until InitExt has been called.
            var lockContext = await _viewContext.Lock();
            var node = GetResource<AbstractNode>(_resId, context.Message);
            var root = new ContainerNode(node.Game);
            root.Initialize();
            root.AddChild(node);
            var popup = new ConfigPopup(root, null, _ignoreEsc);
            Share(popup);
            // The collection is keyed by node, so a node that is already present keeps its earlier
            // popup entry.
            if (!AnimationRepository.PopupCollection.ContainsKey(node))
                AnimationRepository.PopupCollection.Add(node, popup);

            // The step ends before the modal result is awaited; everything after the await runs
            // independently of the animation chain.
            context.Ended();
            context.Executing.Remove(this);
            var result = await lockContext.ShowModal<SharingPopupResult, AbstractNode>(popup, AnimationRepository.DisposeToken);
			
			// A checked "share" box replaces whatever the modal returned, including a cancelled
			// result, with WantToShareItem.
			if (IsShare(popup))
			{
				result = new OperationResult<SharingPopupResult>(SharingPopupResult.WantToShareItem);
			}
            EndOpenArtExec(context, node, popup, lockContext, result);
        }

        private void EndOpenArtExec(AnimationContext context, AbstractNode node, ConfigPopup popup, IViewContext lockContext,
                                    OperationResult<SharingPopupResult> result)
        {
            if (result.IsCancelled)
            {
                IsCancel(context, node, popup, lockContext, result);
                return;
            }
            // The comparison is case-insensitive, so any casing of "none" suppresses the config
            // event.
            if (_eventName.ToLower() != "none")
                _eventBus.Publish("ConfigEvents", _eventName, new FeatureDtoEvent() { Result = result });
            node.Parent?.RemoveChild(node);
            popup?.Dispose();
            lockContext.Dispose();
        }

        /// <summary>
        /// Removes the node from the popup collection, detaches it, closes and disposes the popup,
        /// and releases the lock. It then cancels the shared cancellation context, which ends steps
        /// listening to it, such as a pending OnClickExec.
        /// </summary>
        private void IsCancel(AnimationContext context, AbstractNode node, ConfigPopup popup, IViewContext lockContext,
                              OperationResult<SharingPopupResult> result)
        {
            AnimationRepository.PopupCollection.Remove(node);
            node.Parent?.RemoveChild(node);
            popup.DoClose(SharingPopupResult.ClosePopup);
            popup.DisposeIfNotNull();
            lockContext.Dispose();
            context.CancellationContext.Cancel();
            // In back-to-lobby mode, the BackToLobby event is published only if one has not
            // already been seen. Either way, this mode skips the config event and the cancel
            // animation.
            if (_isBackToLobby )
            {
                if(_isBackToLobbyButton)
                    return;
                _eventBus.PublishSimple("BRITEVEX.Machines:MachinesActivity", "BackToLobby");
                return;
            }
            if (_eventName.ToLower() != "none")
                _eventBus.Publish("ConfigEvents", _eventName, new FeatureDtoEvent() {Result = result});
            // A non-empty cancel animation name is resolved against the message and then played
            // without a completion callback.
            if (_onCancel != string.Empty)
            {
                var onCancel = _onCancel.ModifyName(context.Message);
                AnimationManager.PlayAnimation(context.FeatureId, onCancel, context.Trigger, context.Message);
            }
        }

        public void InitExt(IViewContext viewContext)
        {
            _viewContext = viewContext;
        }

        /// <summary>
        /// Returns false when the popup has no "share" checkbox.
        /// </summary>
        private bool IsShare(AbstractNode popup)
        {
            var share = popup.FindById<CheckBoxNode>("share");
            if (share == null) return false;

            return share.Checked;
        }

        /// <summary>
        /// When _isShare is set, the popup must contain a "share" checkbox; its initial state comes
        /// from the sharing settings.
        /// </summary>
        private void Share(AbstractNode popup)
        {
            if (_isShare)
            {
               popup.FindById<CheckBoxNode>("share").Checked = _machinePopupSharingSettings.MachinePopupSharingEnabled.Value;
            }
        }

        /// <summary>
        /// Releases the BackToLobby bus subscription made in the constructor.
        /// </summary>
        public override void Dispose()
        {
            _eventBusSub.DisposeIfNotNull();
        }
    }
}
