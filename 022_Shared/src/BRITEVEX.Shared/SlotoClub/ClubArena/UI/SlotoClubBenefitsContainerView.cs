/*
 * Benefits page view that exposes its machine and bonus containers for callers to fill. It plays
 * the page's start animations through state-machine events on the benefits container. When the
 * bonus animation finishes, it raises ShowBonusIconsStartAnim so the bonus icons can start their
 * own animations.
 */
using System;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.SlotoClub.ClubArena.UI
{
    // scene path and node names chosen: no scene of the sources gives them
    [SceneResource("SlotoClub/Benefits/sceneSlotoClubBenefitsPage@.object", ScreenConstructor.SharedCM, SceneVersion.Version3)]
    public class SlotoClubBenefitsContainerView : UIControlV3
    {
        private const string ShowMachineBenefitsEvent = "ShowMachineBenefits";
        private const string ShowBonusBenefitsEvent = "ShowBonusBenefits";

        public ControlNode _benefitsContainer;
        public ContainerNode _machinesContainer;
        public LayoutGroupNode _bonusesContainer;

        /// <summary>
        /// Starts with an empty handler, so it can be raised without a null check.
        /// </summary>
        public event Action ShowBonusIconsStartAnim = () => { };

        public SlotoClubBenefitsContainerView(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
        }

        public ContainerNode MachinesContainer => _machinesContainer;

        public LayoutGroupNode BonusesContainer => _bonusesContainer;

        public void PlayMachineBenefitsStartAnimation()
        {
            _benefitsContainer.PostStateMachineEvent(ShowMachineBenefitsEvent);
        }

        public async void PlayBonusBenefitsStartAnimation(int iconsCount)
        {
            // Hides the bonus container when iconsCount is 0, but the animation still plays and
            // the event still fires.
            _bonusesContainer.Visible = iconsCount > 0;
            // The method is async void, so callers return at once; the event is raised only after
            // the awaited animation completes.
            await _benefitsContainer.PostStateMachineEventAsync(ShowBonusBenefitsEvent);
            ShowBonusIconsStartAnim();
        }

        protected override void InitializeComponents()
        {
            _benefitsContainer = _sceneObject.FindById<ControlNode>("BenefitsContainer");
            _machinesContainer = _benefitsContainer.FindById<ContainerNode>("MachinesContainer");
            _bonusesContainer = _benefitsContainer.FindById<LayoutGroupNode>("BonusesContainer");
            base.InitializeComponents();
        }
    }
}
