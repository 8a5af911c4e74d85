/*
 * Names a board and a ball type, with a ball count, for a pachinko jackpot benefit. The public
 * parameterless constructor, used by Empty, leaves both strings null and the count zero. SKU data
 * comes from the base.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataPachinkoJackpotBallsModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitDataPachinkoJackpotBallsModel Empty = new PaymentPageTemplateBenefitDataPachinkoJackpotBallsModel();

        public readonly string BoardId;
        public readonly string BallType;
        public readonly int Amount;

        public PaymentPageTemplateBenefitDataPachinkoJackpotBallsModel(string boardId, string ballType, int amount)
        {
            BoardId = boardId;
            BallType = ballType;
            Amount = amount;
        }

        public PaymentPageTemplateBenefitDataPachinkoJackpotBallsModel()
        {
        }
    }
}
