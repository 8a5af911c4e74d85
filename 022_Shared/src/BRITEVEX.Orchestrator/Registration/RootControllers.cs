/*
 * Names for root-level controllers, where each string equals its own member name. Because they are
 * const, the values are copied into calling assemblies at compile time, so changing one needs
 * those callers rebuilt.
 */
namespace BRITEVEX.Orchestrator.Registration
{
    public static class RootControllers
    {
        public const string AuthenticatedRootController = "AuthenticatedRootController";
        public const string MachineGameController = "MachineGameController";
        public const string SlotCompositeController = "SlotCompositeController";
        public const string SlotController = "SlotController";
        public const string GameLaunchController = "GameLaunchController";
        public const string LeftPanelController = "LeftPanelController";
        public const string ArenaController = "ArenaController";
        public const string RegistrationRemindersRoot = "RegistrationRemindersRoot";
    }
}
