/*
 * Declares one method that receives a stamp card view as an AbstractNode.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.StampCards.Api
{
	public interface IPaymentPageStampCards
	{
		void AddStampCard(AbstractNode stampCardView);
	}
}
