/*
 * Opens the slot's pay table popup when asked, either by the top panel's "OpenPayTable" event-bus
 * message or by an OpenPayTableEvent reaching HandleEvent. Both routes lead to
 * HandleOpenPayTableEvent, which blocks re-entry with a shown flag, picks the view context, looks
 * up the close sound and awaits ShowPayTable. CustomPath decides which scene the popup loads: an
 * empty value means the factory's default scene, otherwise the assistant's path. Subclasses change
 * the result by overriding CustomPath, CreatePaytablePopup or ShowPayTable, and
 * DynamicPayTableComponent also draws pay values from the start-game response onto the popup.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Slots.Components.PayTable.PayTableAssistant;
using BRITEVEX.Machines.UI.Popups;
using PaytablePopup = BRITEVEX.Machines.UI.Popups.V3.PaytablePopup;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using Core.Controllers.Infra.Events;
using EventBus.Extensions;
using EventBus;
using ContentSystem.Scenes;
using BRITEVEX.Machines.Slots.Components.Promotions;

namespace BRITEVEX.Machines.Slots.Components.PayTable
{
    public class DefaultPayTableComponent : SlotComponentBase
    {
        public readonly IPayTableAssistant PayTableAssistant;
        /// <summary>
        /// When true, the popup opens in the global view context instead of the game view context.
        /// </summary>
        public bool UseGlobalViewContext = false;
        protected readonly IOverlayFactory LoadingOverlayFactory;
        private readonly IEventBusSubscriber _eventBusSubscriber;

        //true if paytable is currently displayed
        private bool _isPayTableShown;

        private IDisposable _subscription;

        public DefaultPayTableComponent(IOverlayFactory loadingOverlayFactory, IEventBusSubscriber eventBusSubscriber, IPayTableAssistant payTableAssistant = null)
        {
            LoadingOverlayFactory = loadingOverlayFactory;
            _eventBusSubscriber = eventBusSubscriber;
            PayTableAssistant = payTableAssistant;
        }

        /// <summary>
        /// An empty string selects the default pay table scene; without an assistant, or when the
        /// assistant reports the feature as unavailable, the path is empty.
        /// </summary>
        protected virtual string CustomPath
        {
            get
            {
                if (PayTableAssistant != null)
                {
                    return PayTableAssistant.IsFeaturePayTableAvailable() ? PayTableAssistant.GetPayTablePath() : string.Empty;
                }
                return string.Empty;
            }
        }

        protected override void OnStart()
        {
            // The subscription is kept so OnStop can dispose it; the handler runs the same path as
            // an OpenPayTableEvent.
            _subscription = _eventBusSubscriber.SubscribeSimple("BRITEVEX.Arena:TopPanel", "OpenPayTable", HandleOpenPayTableEvent);
            base.OnStart();
        }

        protected override void OnStop()
        {
            _subscription.DisposeIfNotNull();
            base.OnStop();
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e is OpenPayTableEvent)
            {
                // The event is still passed on to base.HandleEvent, and that call's result is
                // returned.
                HandleOpenPayTableEvent();
            }
            return base.HandleEvent(e);
        }

        protected virtual Task ShowPayTable(AbstractNode sound)
        {
            // The factory delegate goes to CreateAndShowPopup together with the loading overlay
            // factory, and the close sound is attached as the popup's sounds scene.
            return this.CreateAndShowPopup(LoadingOverlayFactory, () =>
            {
                return this.CreatePaytablePopup(MachinesUIFactory).WithSoundsScene(sound);
            });
        }

        private async void HandleOpenPayTableEvent()
        {
            // A second request that arrives while the popup is still awaited is ignored, so
            // repeated clicks open only one popup.
            if (_isPayTableShown)
            {
                return;
            }

            _isPayTableShown = true;
            SetViewContext(UseGlobalViewContext ? GlobalViewContext : GameViewContext);
            await ShowPayTable(GetSoundsScene(GameEnvironment.Sounds));
            // Cleared only after the popup task completes, which lets the next request through.
            _isPayTableShown = false;
        }

        private static SoundPlayerNode GetSoundsScene(ContainerNode sounds)
        {
            // Breadth-first lookup of the "paytable_close" node in the game's sound tree. If that
            // node has children, the first SoundPlayerNode beneath it is used; otherwise the node
            // itself is cast, which gives null when nothing was found.
            var node = sounds.BfSearch("paytable_close");
            if (node != null && node.Children.Any())
            {
                return node.FindByType<SoundPlayerNode>().FirstOrDefault();
            }
            return (SoundPlayerNode)node;
        }

        protected virtual PaytablePopup CreatePaytablePopup(MachinesUIFactory machinesUiFactory)
        {
            // An empty CustomPath creates the default PaytablePopup; otherwise the popup is built
            // from that path as a V3 scene.
            return string.IsNullOrEmpty(CustomPath)
                ? machinesUiFactory.CreateAndInitialize<PaytablePopup>()
                : machinesUiFactory.CreateAndInitialize<PaytablePopup>(CustomPath, SceneVersion.V3);
        }
    }

    /// <summary>
    /// Pay table popup that also draws the pay values from StartGameResponse.PayTable.
    /// </summary>
    internal class DynamicPayTableComponent : DefaultPayTableComponent
    {
        public DynamicPayTableComponent(
            IOverlayFactory loadingOverlayFactory,
            IEventBusSubscriber eventBusSubscriber,
            IPayTableAssistant payTableAssistant = null)
            : base(loadingOverlayFactory, eventBusSubscriber, payTableAssistant) { }

        protected override PaytablePopup CreatePaytablePopup(MachinesUIFactory machinesUiFactory)
        {
            DynamicPaytablePopup paytablePopup;
            if (string.IsNullOrEmpty(CustomPath))
            {
                paytablePopup = machinesUiFactory.CreateAndInitialize<DynamicPaytablePopup>();
            }
            else
            {
                // If building from the custom path throws, the default DynamicPaytablePopup scene
                // is created instead, so the popup still opens.
                try
                {
                    paytablePopup = machinesUiFactory.CreateAndInitialize<DynamicPaytablePopup>(CustomPath, SceneVersion.V3);
                }
                catch (Exception)
                {
                    paytablePopup = machinesUiFactory.CreateAndInitialize<DynamicPaytablePopup>();
                }
            }

            // Pay values are drawn onto whichever scene was created, custom or default.
            paytablePopup.DrawPayValues(StartGameResponse.PayTable);
            return paytablePopup;
        }
    }

    public partial class OpenPayTableEvent : IEvent
    {
    }
}
