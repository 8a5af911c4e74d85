namespace BRITEVEX.Machines.Networking.Model
{
    // The trigger types the server gives a feature trigger (NreFeaturesTrigger.TriggerType), as the progressive data
    // builders compare them: a progressive's triggers and a checkpoint's.
    public static class ServerFeatureType
    {
        public const string PROGRESSIVE_FEATURE = BRITEVEX.Machines.Slots.Games.Common.CommonConstants.FeatureType.Progressive;
        public const string CHECKPOINT = BRITEVEX.Machines.Slots.Games.Common.CommonConstants.FeatureType.Checkpoint;
    }
}
