namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto
{
	public class DestinationWithProbability
	{
		//id of symbol
		public readonly int Destination;

		//probability to change symbol
		public readonly double Probability;

		public DestinationWithProbability(int destination, double probability)
		{
			Destination = destination;
			Probability = probability;
		}
	}
}
