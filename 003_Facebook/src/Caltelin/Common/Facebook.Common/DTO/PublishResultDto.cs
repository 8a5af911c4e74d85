/*
 * Holds only the id string returned in a publish result.
 */
namespace Facebook.Common.DTO
{
    public class PublishResultDto
    {
        public string id { get; set; }
    }
}
