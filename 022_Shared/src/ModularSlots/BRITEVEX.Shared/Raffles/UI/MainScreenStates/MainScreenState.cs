/*
 * Base for the raffle main-screen states, which hold the shared view set by Init. Init must run
 * before SetModel, Enter or OnExit, because they all use View.
 */
using BRITEVEX.Shared.Raffles.Model;

namespace BRITEVEX.Shared.Raffles.UI.MainScreenStates
{
    public abstract class MainScreenState
    {
        protected RafflesMainScreenView View;

        public abstract void SetModel(IRafflesModel model);

        public abstract void Enter();

        public void Init(RafflesMainScreenView view)
        {
            View = view;
            // Runs after View is assigned, so subclasses can use the view in their setup.
            OnInit();
        }

        public virtual void OnExit()
        {
            View.InfoBtnStates_Default();
        }

        protected virtual void OnInit()
        {
        }
    }
}
