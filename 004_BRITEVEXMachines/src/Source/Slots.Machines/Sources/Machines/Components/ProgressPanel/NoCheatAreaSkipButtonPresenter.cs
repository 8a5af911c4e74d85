using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
    /// <summary>
    /// Есть проблема с жульем касающаяся кнопки скипа, есть выбор - всегда производить корректный расчет спина,
    /// и не дать возможность клином выбивать огромные выигрыши с помощью скипа, или позволить клину скипом 
    /// ломать логику
    /// </summary>
    public class NoCheatAreaSkipButtonPresenter : SkipButtonPresenter
    {
        public NoCheatAreaSkipButtonPresenter(ISpinButton spinButton, ISkipButton skipButton, MachinesEventAggregator aggregator) : base(spinButton, skipButton, aggregator)
        {
        }

        public override void Enable()
        {
            _skipButton.Enable();
        }

        public override void Disable()
        {
            _spinButton.Enable();
        }

        public override void DisableSkip()
        {
            _skipButton.Disable();
        }
    }
}
