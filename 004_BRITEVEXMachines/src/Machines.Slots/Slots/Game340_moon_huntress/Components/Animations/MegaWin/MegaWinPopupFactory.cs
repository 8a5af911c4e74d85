/*
 * Builds the Moon Huntress big-win and mega-win popups for a mega-win controller, creating each
 * one through the UI factory with the shared resource manager. Each popup class is bound to a
 * scene file by its MachinesSceneResource attribute. Four factory methods use three popup classes,
 * and both mega-win variants share the superwin popup. The share variant calls WithShare on the
 * popup after it is created. WithShare reads the content container that InitializeComponents looks
 * up, so it only works on a popup that has already been initialized.
 */
using Evtero.Ext;
using BRITEVEX.Machines.Controllers.Popups.MegaWin;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups.MegaWin;

namespace BRITEVEX.Machines.Slots.Games.Game340.MegaWin
{
    internal class MoonHuntressMegaWinPopupFactory : IMegaWinPopupFactory
    {
        private readonly UI.MachinesUIFactory _uiFactory;
        private readonly IResourceManager _resourceManager;

        public MoonHuntressMegaWinPopupFactory(UI.MachinesUIFactory uiFactory, IResourceManager resourceManager)
        {
            this._uiFactory = uiFactory;
            this._resourceManager = resourceManager;
        }

        public MegaWinPopupBase CreateBigWinPopup()
        {
            return this._uiFactory.CreateAndInitialize<MoonHuntressBigWinPopup>(this._resourceManager);
        }

        /// <summary>
        /// The "with dust" big win uses MoonHuntressMegaWinPopup, which is the class bound to
        /// megawin.object.
        /// </summary>
        public MegaWinPopupBase CreateBigWinWithDustPopup()
        {
            return this._uiFactory.CreateAndInitialize<MoonHuntressMegaWinPopup>(this._resourceManager);
        }

        /// <summary>
        /// Both mega-win variants use MoonHuntressSuperWinPopup; only the share variant switches it
        /// into share mode.
        /// </summary>
        public MegaWinPopupBase CreateMegaWinPopup()
        {
            return this._uiFactory.CreateAndInitialize<MoonHuntressSuperWinPopup>(this._resourceManager);
        }

        public MegaWinPopupBase CreateMegaWinWithSharePopup()
        {
            // WithShare runs on the instance that CreateAndInitialize returns, so its lookups and
            // state-machine events act on the scene that is already loaded.
            return this._uiFactory.CreateAndInitialize<MoonHuntressSuperWinPopup>(this._resourceManager).WithShare();
        }
    }

    /// <summary>
    /// The attribute ties the class to its scene file; the other two popup classes are bound to
    /// their own files in the same way.
    /// </summary>
    [MachinesSceneResource("popups/win/bigwin.object")]
    internal class MoonHuntressBigWinPopup : MegaWinPopupBase
    {
        public MoonHuntressBigWinPopup(Evtero.Scene.SceneObject rootSceneObject, BRITEVEX.Shared.Navigator navigator)
            : base(rootSceneObject, navigator)
        {
        }
    }

    [MachinesSceneResource("popups/win/superwin.object")]
    internal class MoonHuntressSuperWinPopup : MegaWinPopupBase
    {
        /// <summary>
        /// Chooses which hide event ClosePopup posts and whether CreateTouchFilter limits input to
        /// the share button; it stays false unless WithShare is called.
        /// </summary>
        private bool _isShare;
        private Evtero.SceneV2.Widgets.Button _shareBtn;
        Evtero.Scene.SceneObject _contentContainer;
        public MoonHuntressSuperWinPopup(
            Evtero.Scene.SceneObject rootSceneObject,
            BRITEVEX.Shared.Navigator navigator)
            : base(rootSceneObject, navigator)
        {
            this._isShare = false;
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // WithShare and ClosePopup both post state-machine events to this container, so
            // neither may run before this assignment.
            _contentContainer = this._sceneObject.FindById<Evtero.Scene.SceneObject>("ContentContainer");
        }

        public MoonHuntressSuperWinPopup WithShare()
        {
            this._isShare = true;

            this._shareBtn = this._sceneObject.BFSearch<Evtero.SceneV2.Widgets.Button>("ShareBtn");

            // A tap on the share button goes through ClosePopup, so share mode still plays the
            // hide animation before the popup closes.
            this._shareBtn.Clicked += () => this.ClosePopup(MegaWinResult.CloseAndShare);
            this._contentContainer.PostStateMachineEvent("ShowElementShare");

            // In share mode the popup is not closed directly. DoClose runs only when the enter
            // action of the HideElementShare state finishes, and it receives the Result that
            // ClosePopup stored.
            var hidingState = this._contentContainer.StateMachine.FindStateById("HideElementShare");

            hidingState.EnterAction.Done +=
                () => this.DoClose(this.Result);

            return this;
        }

        protected override void ClosePopup(MegaWinResult result)
        {
            // Result is stored before the hide event is posted because the Done handler added in
            // WithShare reads it later.
            this.Result = result;

            // The hide event matches the show event that was used: HideElementShare after
            // WithShare, HideElement otherwise.
            this._contentContainer.PostStateMachineEvent(this._isShare ? "HideElementShare" : "HideElement");
        }

        protected override BRITEVEX.Shared.RectangularTouchFilter CreateTouchFilter()
        {
            // In share mode the default filter is replaced by an exclusive filter named "MegaWin"
            // that lets touches through only to the share button; _shareBtn is assigned only in
            // WithShare.
            return !this._isShare ? base.CreateTouchFilter()
                                        : new BRITEVEX.Shared.RectangularTouchFilter(
                                            BRITEVEX.Shared.RectangularTouchFilter.Mode.AllowSelected,
                                            "MegaWin",
                                            SYDENOR.Common.ExclusivityState.Exclusive,
                                            new Evtero.Scene.SceneObject[] { this._shareBtn });
        }
    }

    [MachinesSceneResource("popups/win/megawin.object")]
    internal class MoonHuntressMegaWinPopup : MegaWinPopupBase
    {
        public MoonHuntressMegaWinPopup(Evtero.Scene.SceneObject rootSceneObject, BRITEVEX.Shared.Navigator navigator)
            : base(rootSceneObject, navigator)
        {
        }
    }
}
