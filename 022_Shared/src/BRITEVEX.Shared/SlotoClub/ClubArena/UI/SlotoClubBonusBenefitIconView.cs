/*
 * One bonus benefit icon. It shows an icon for its type, a locked or unlocked overlay, and a hint
 * built by formatting the text the scene gave the hint node. ShowStartAnimation plays the icon's
 * start animation and then raises ShowNextIconStartAnim, so a caller can chain the icons one after
 * another.
 */
using System;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.SlotoClub.ClubArena.UI
{
    // scene path and node names chosen: no scene of the sources gives them
    [SceneResource("SlotoClub/Benefits/sceneSlotoClubBonusBenefitIcon.object", ScreenConstructor.SharedCM, SceneVersion.Version3)]
    public class SlotoClubBonusBenefitIconView : UIControlV3
    {
        private const string StartAnimEvent = "ShowStartAnim";
        private const string UnlockedState = "unlocked";
        private const string LockedState = "locked";

        private readonly string _hintTemplate;
        private bool _isUnlock;

        public ControlNode _icon;
        public ControlNode _lock;
        public MultilineBitmapTextNode _hintTxt;

        public event Action ShowNextIconStartAnim = () => { };

        public SlotoClubBonusBenefitIconView(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            // Read once here, before any ChangeText, so later formatting always starts from the
            // scene's own text. A null text becomes an empty template.
            _hintTemplate = _hintTxt.GetVisualText() ?? string.Empty;
        }

        public SlotoClubBonusBenefitsType BonusType { get; private set; }

        public bool IsUnlock
        {
            get { return _isUnlock; }
            set
            {
                _isUnlock = value;
                // Posts the state on every assignment, even when the value is unchanged.
                _lock.PostStateMachineEvent(value ? UnlockedState : LockedState);
            }
        }

        public void SetBonusType(SlotoClubBonusBenefitsType type)
        {
            BonusType = type;
            // The event name is "Show" followed by the enum member's name.
            _icon.PostStateMachineEvent("Show" + type);
        }

        public SlotoClubBonusBenefitIconView SetSpecialBonusHintTooltipText(double specialBonusPercentage)
        {
            // For example, the template "{0}% bonus" with 15 gives "15% bonus". A placeholder
            // index beyond the arguments supplied makes string.Format throw FormatException.
            _hintTxt.ChangeText(string.Format(_hintTemplate, specialBonusPercentage));
            return this;
        }

        public SlotoClubBonusBenefitIconView SetSlotoCardsBenefitTooltipText(int cardsCount, int totalDaysInClub)
        {
            _hintTxt.ChangeText(string.Format(_hintTemplate, cardsCount, totalDaysInClub));
            return this;
        }

        public async void ShowStartAnimation()
        {
            await _icon.PostStateMachineEventAsync(StartAnimEvent);
            ShowNextIconStartAnim();
        }

        protected override void InitializeComponents()
        {
            _icon = _sceneObject.FindById<ControlNode>("Icon");
            _lock = _sceneObject.FindById<ControlNode>("Lock");
            _hintTxt = _sceneObject.FindById<MultilineBitmapTextNode>("HintTxt");
            base.InitializeComponents();
        }
    }
}
