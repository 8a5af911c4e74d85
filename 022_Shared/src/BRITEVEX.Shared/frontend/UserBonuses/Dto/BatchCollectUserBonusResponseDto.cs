/*
 * Reply shapes for a batch collect: an overall status, plus each bonus id with its own status and
 * collect details.
 */
namespace BRITEVEX.UserBonuses.API.Frontend.Dto
{
    public class BatchCollectUserBonusResponseDto
    {
        public string status;
        public BatchCollectDetailResultDto[] collectResults;
    }

    public class BatchCollectDetailResultDto
    {
        public string status;
        public string id;
        public CollectUserBonusResponseDto collectDetails;
    }
}
