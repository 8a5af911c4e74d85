
/*
 * An emotions component that sets Multiplier to 3, uses slot/sounds/sounds.object as its Path, and
 * initializes its emotions root with "emotion".
 */
namespace BRITEVEX.Machines.Slots.Components
{
	public class CommonEmotionsGameComponent: EmotionsGameComponent
	{

		public CommonEmotionsGameComponent(Evtero.Game game, BetManager betManager)
			:base(game, betManager)
		{
			Multiplier = 3;
		}

		protected override string Path
		{
			get { return "slot/sounds/sounds.object"; }
		}

		protected override void OnInitialize()
		{
			InitEmotionsRoot("emotion");
		}
	}
}
