/*
 * Base for level-up popups. WithData stores the popup info and hands it to the subclass's SetData,
 * and the status-point view reads that stored info, so WithData must run first.
 */
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.LevelUp
{
    public abstract class LevelUpPopupBase : BalanceIndicationPopupBase<LevelUpResult>, IAutoСlose
    {
        protected LevelUpPopupInfo Info { get; private set; }

        protected LevelUpPopupBase(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }

        public void WithData(LevelUpPopupInfo info)
        {
            Info = info;
            SetData(info);
        }

        public void AutoClosePopup()
        {
            // While an animation is running the call does nothing and does not retry; otherwise
            // the balance is updated before closing.
            if (!AnimationRuning)
            {
                UpdateBalance();
                CloseWithResult();
            }
        }

        public void ApplyTotalRewardsSocialView()
        {
            // Status points are shown only when positive.
            if (Info.TrsPoints > 0)
            {
                ShowTrsIcon();
                SetTrsPoints(Info.TrsPoints);
            }
        }

        protected abstract void SetData(LevelUpPopupInfo info);

        protected abstract void ShowTrsIcon();

        protected abstract void SetTrsPoints(double trsPoints);
    }
}
