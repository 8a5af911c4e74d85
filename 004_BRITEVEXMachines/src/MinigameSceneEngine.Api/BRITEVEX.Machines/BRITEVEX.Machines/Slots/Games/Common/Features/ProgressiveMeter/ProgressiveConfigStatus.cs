namespace BRITEVEX.Machines.Slots.Games.Common.Features.ProgressiveMeter
{
    public enum ProgressiveConfigStatus
    {
        Empty,
	    Existent,

	    // the map progressive's names (ProgressiveBarFeatureDataBuilder): too few collecting items in the config, or the bar on
	    Unavailable = Empty,
	    OnPayments = Existent
    }
}
