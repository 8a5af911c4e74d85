/*
 * Binds the scene nodes that AceGameView uses and wraps each named state-machine event in a
 * one-line method. InitializeComponents looks up each node by id, starting from the scene root and
 * then searching inside nodes already found, so the lookup order follows the scene hierarchy. Each
 * wrapper posts one fixed event name to one node, exactly as written, so names such as "up",
 * "default" and "Default" must match the states in the scene file.
 */
namespace BRITEVEX.Shared.Collectibles.UI.Card
{
    using Evtero.Components;
    using Evtero.Renderers;
    using Evtero.Renderers.Rasterizers;
    using Evtero.Renderers.Shaders;
    using Evtero.Scene.V3;
    using Evtero.Scene.V3.Bindings;
    using Evtero.Scene.V3.Controllers;
    using Evtero.Scene.V3.Widgets;
    using Evtero.Types;
    using Evtero.Units;
    using Evtero.Ext;
 
    public partial class AceGameView : SYDENOR.Common.UI.UIControlV3
    {
        /// <summary>
        /// Parent of MiniGameContent and FinalAnimationContainer; its own state machine handles the
        /// mini game's fade-out.
        /// </summary>
        public ControlNode _miniGameContainer;
        public ControlNode _aceUltPrizeTooltip;
        /// <summary>
        /// These sound nodes are controlled only through the events posted below.
        /// </summary>
        public ControlNode _finishingSound;
        public ControlNode _peelingTheCardSound;
        public ControlNode _reelSound;
        public ContainerNode _miniGameContent;
        public ControlNode _finalAnimationContainer;
        public ControlNode _reelAnimation;
        public ControlNode _aceLogoAnimation;
        /// <summary>
        /// AceGameView disables this button when the finish animation starts and again when it is
        /// clicked.
        /// </summary>
        public ButtonNode _collectBtn;
        /// <summary>
        /// Target of the reward counter's text.
        /// </summary>
        public BitmapTextNode _amountTxt;
        public BitmapTextNode _winTitleTxt;
        public RenderTargetNode _logo;
        /// <summary>
        /// Raises the ShowItem, HideItem, MinimumLoopReached and LastRoundItem_1 events that
        /// AceGameView handles, and accepts the spin events below.
        /// </summary>
        public ControlNode _spinContainer;
        /// <summary>
        /// Sits inside the logo render target and receives a separate node for the winning wedge.
        /// </summary>
        public ContainerNode _winItem;
        /// <summary>
        /// The four reel slots are declared out of order here; AceGameView's _holders puts them in
        /// 1 to 4 order.
        /// </summary>
        public ContainerNode _item_2;
        public ContainerNode _item_1;
        public ContainerNode _item_4;
        public ContainerNode _item_3;

        public void MiniGameContainer_Default()
        { 
            _miniGameContainer.PostStateMachineEvent("Default");
        }

        /// <summary>
        /// ShowFinishAnimation posts this.
        /// </summary>
        public void MiniGameContainer_ShowMiniGameFadeOut()
        { 
            _miniGameContainer.PostStateMachineEvent("ShowMiniGameFadeOut");
        }

        public void ReelAnimation_Hide()
        { 
            _reelAnimation.PostStateMachineEvent("Hide");
        }

        public void ReelAnimation_FadeIn()
        { 
            _reelAnimation.PostStateMachineEvent("FadeIn");
        }

        public void SpinContainer_StaticSpin()
        { 
            _spinContainer.PostStateMachineEvent("StaticSpin");
        }

        public void SpinContainer_StartSpinAnimation()
        { 
            _spinContainer.PostStateMachineEvent("StartSpinAnimation");
        }

        /// <summary>
        /// SpinStarted posts this, and the reel keeps looping until EndSpinAnimation arrives.
        /// </summary>
        public void SpinContainer_LoopSpinAnimation()
        { 
            _spinContainer.PostStateMachineEvent("LoopSpinAnimation");
        }

        /// <summary>
        /// CheckResultStatements posts the same event through the async variant, which it can
        /// await, rather than calling this method.
        /// </summary>
        public void SpinContainer_EndSpinAnimation()
        { 
            _spinContainer.PostStateMachineEvent("EndSpinAnimation");
        }

        public void AceLogoAnimation_ShowAnimation()
        { 
            _aceLogoAnimation.PostStateMachineEvent("ShowAnimation");
        }

        public void AceLogoAnimation_Hide()
        { 
            _aceLogoAnimation.PostStateMachineEvent("Hide");
        }

        public void FinalAnimationContainer_Hide()
        { 
            _finalAnimationContainer.PostStateMachineEvent("Hide");
        }

        public void FinalAnimationContainer_Show()
        { 
            _finalAnimationContainer.PostStateMachineEvent("Show");
        }

        public void CollectBtn_Up()
        { 
            _collectBtn.PostStateMachineEvent("up");
        }

        public void AceUltPrizeTooltip_Default()
        { 
            _aceUltPrizeTooltip.PostStateMachineEvent("default");
        }

        public void AceUltPrizeTooltip_FadeIn()
        { 
            _aceUltPrizeTooltip.PostStateMachineEvent("fadeIn");
        }

        /// <summary>
        /// SpinStarted hides the tooltip with this.
        /// </summary>
        public void AceUltPrizeTooltip_FadeOut()
        { 
            _aceUltPrizeTooltip.PostStateMachineEvent("fadeOut");
        }

        /// <summary>
        /// OnCollectClicked silences the finishing sound with this.
        /// </summary>
        public void FinishingSound_Off()
        { 
            _finishingSound.PostStateMachineEvent("off");
        }

        public void FinishingSound_WheelStopSound()
        { 
            _finishingSound.PostStateMachineEvent("wheel_stop_sound");
        }

        public void FinishingSound_FinishingSound()
        { 
            _finishingSound.PostStateMachineEvent("finishing_sound");
        }

        public void PeelingTheCardSound_Off()
        { 
            _peelingTheCardSound.PostStateMachineEvent("off");
        }

        public void PeelingTheCardSound_PeelingSound()
        { 
            _peelingTheCardSound.PostStateMachineEvent("peeling_sound");
        }

        public void PeelingTheCardSound_WinSound()
        { 
            _peelingTheCardSound.PostStateMachineEvent("win_sound");
        }

        /// <summary>
        /// Posted after the end-spin event has been handled.
        /// </summary>
        public void ReelSound_Off()
        { 
            _reelSound.PostStateMachineEvent("off");
        }

        /// <summary>
        /// SpinStarted starts the reel sound with this.
        /// </summary>
        public void ReelSound_Play()
        { 
            _reelSound.PostStateMachineEvent("play");
        }

        protected override void InitializeComponents()
        {
            // Each parent is bound before its children are searched. For example, _spinContainer
            // is found inside _reelAnimation, which in turn is found inside _miniGameContent.
            _miniGameContainer = _sceneObject.FindById<ControlNode>("MiniGameContainer");
            _aceUltPrizeTooltip = _sceneObject.FindById<ControlNode>("AceUltPrizeTooltip");
            _finishingSound = _sceneObject.FindById<ControlNode>("FinishingSound");
            _peelingTheCardSound = _sceneObject.FindById<ControlNode>("PeelingTheCardSound");
            _reelSound = _sceneObject.FindById<ControlNode>("ReelSound");
            _miniGameContent = _miniGameContainer.FindById<ContainerNode>("MiniGameContent");
            _finalAnimationContainer = _miniGameContainer.FindById<ControlNode>("FinalAnimationContainer");
            _reelAnimation = _miniGameContent.FindById<ControlNode>("ReelAnimation");
            _aceLogoAnimation = _miniGameContent.FindById<ControlNode>("AceLogoAnimation");
            _collectBtn = _finalAnimationContainer.FindById<ButtonNode>("CollectBtn");
            _amountTxt = _finalAnimationContainer.FindById<BitmapTextNode>("AmountTxt");
            _winTitleTxt = _finalAnimationContainer.FindById<BitmapTextNode>("WinTitleTxt");
            _logo = _finalAnimationContainer.FindById<RenderTargetNode>("logo");
            _spinContainer = _reelAnimation.FindById<ControlNode>("SpinContainer");
            _winItem = _logo.FindById<ContainerNode>("WinItem");
            _item_2 = _spinContainer.FindById<ContainerNode>("Item_2");
            _item_1 = _spinContainer.FindById<ContainerNode>("Item_1");
            _item_4 = _spinContainer.FindById<ContainerNode>("Item_4");
            _item_3 = _spinContainer.FindById<ContainerNode>("Item_3");

            // The base call runs only after every field here is bound.
            base.InitializeComponents();
        }
    }
}
