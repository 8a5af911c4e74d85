/*
 * Shows the club rules page, where each of four buttons raises ShowRuleVideo with its matching
 * tutorial video type for a subscriber to handle. Node references are found by id in
 * InitializeComponents. The container and buttons are driven by posting named state machine
 * events.
 */
using System;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.SlotoClub.ClubArena.UI
{
    [SceneResource("SlotoClub/Benefits/sceneSlotoClubRulesPage@.object", ScreenConstructor.SharedCM, SceneVersion.Version3)]
    public class SlotoClubRulesPageView : UIControlV3
    {
        public SlotoClubRulesPageView(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
            // Handlers are attached in the constructor body, so the button fields must already be
            // set by then; each lambda maps one button to one video type.
            _whatIsClubBtn.Clicked += () => ShowRuleVideo(SlotoClubTutorialVideoType.WhatIsSlotoClub);
            _howToGetInClubBtn.Clicked += () => ShowRuleVideo(SlotoClubTutorialVideoType.HowToGetInClub);
            _passesBtn.Clicked += () => ShowRuleVideo(SlotoClubTutorialVideoType.Passes);
            _cashbackBtn.Clicked += () => ShowRuleVideo(SlotoClubTutorialVideoType.Cashback);
        }

        /// <summary>
        /// Starts with an empty handler, so the button lambdas can raise it with no subscriber and
        /// without a null check.
        /// </summary>
        public event Action<SlotoClubTutorialVideoType> ShowRuleVideo = _ => { };

        /// <summary>
        /// Posts the container's default state, and RulesContainer_ShowClubRules posts the rules
        /// state; both names must match events defined in the scene file.
        /// </summary>
        public void RulesContainer_Default()
        {
            _rulesContainer.PostStateMachineEvent("default");
        }

        public void RulesContainer_ShowClubRules()
        {
            _rulesContainer.PostStateMachineEvent("ShowClubRules");
        }

        public void WhatIsClubBtn_Up()
        {
            _whatIsClubBtn.PostStateMachineEvent("up");
        }

        public void HowToGetInClubBtn_Up()
        {
            _howToGetInClubBtn.PostStateMachineEvent("up");
        }

        public void PassesBtn_Up()
        {
            _passesBtn.PostStateMachineEvent("up");
        }

        public void CashbackBtn_Up()
        {
            _cashbackBtn.PostStateMachineEvent("up");
        }

        /// <summary>
        /// The buttons and text nodes are searched under RulesContainer, so it must be found first;
        /// the base call comes after all fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _rulesContainer = _sceneObject.FindById<ControlNode>("RulesContainer");
            _whatIsClubBtn = _rulesContainer.FindById<ButtonNode>("WhatIsClubBtn");
            _howToGetInClubBtn = _rulesContainer.FindById<ButtonNode>("HowToGetInClubBtn");
            _passesBtn = _rulesContainer.FindById<ButtonNode>("PassesBtn");
            _cashbackBtn = _rulesContainer.FindById<ButtonNode>("CashbackBtn");
            _txt_CASHBACK = _rulesContainer.FindById<MultilineBitmapTextNode>("txt_CASHBACK");
            _txt_PASSES = _rulesContainer.FindById<MultilineBitmapTextNode>("txt_PASSES");
            _txt_HOW_TO_GET_IN_THE_CLUB = _rulesContainer.FindById<MultilineBitmapTextNode>("txt_HOW_TO_GET_IN_THE_CLUB");
            _txt_WHAT_IS__SLOTOCLUB = _rulesContainer.FindById<MultilineBitmapTextNode>("txt_WHAT_IS__SLOTOCLUB");
            base.InitializeComponents();
        }
        public ControlNode _rulesContainer;
        public ButtonNode _whatIsClubBtn;
        public ButtonNode _howToGetInClubBtn;
        public ButtonNode _passesBtn;
        public ButtonNode _cashbackBtn;
        public MultilineBitmapTextNode _txt_CASHBACK;
        public MultilineBitmapTextNode _txt_PASSES;
        public MultilineBitmapTextNode _txt_HOW_TO_GET_IN_THE_CLUB;
        public MultilineBitmapTextNode _txt_WHAT_IS__SLOTOCLUB;
    }
}
