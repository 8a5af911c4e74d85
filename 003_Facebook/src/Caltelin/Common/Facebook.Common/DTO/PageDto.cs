/*
 * Page record that carries nothing but the page's id string.
 */
namespace Facebook.Common.DTO
{
    // https://developers.facebook.com/docs/graph-api/reference/v2.2/page
    public class PageDto
    {
        public string id { get; set; }
    }
}
