/*
 * A client info entry: a type tag with an untyped value.
 */
namespace BRITEVEX.PersonalJackpots.API.Data
{
    public class ClientInfoItemDto
    {
        public string type;
        public object value;
    }
}
