namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Base
{
    // Another version's name for the base of the machines' commands (ReelsJackpotBalanceComponent holds its
    // commands as IBaseCommand): every ICommand is one.
    public interface IBaseCommand
    {
        void Execute();
    }
}
