using Autofac;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public static class CustomCheatGroupFactory
    {
        public static ICustomCheatGroup CreateCheatGroup()
        {
#if DEBUG
            return new DebugCustomCheatGroup();
#else
            return new ReleaseCustomCheatGroup();
#endif
        }
    }
}
