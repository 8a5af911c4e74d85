/*
 * Gender values in which None and Unknown share Other's value, so they compare equal.
 */
namespace Facebook.Common.Model
{
    public enum Gender
    {
        Male,
        Female,
        Other,

        None = Other,
        Unknown = Other,
    }
}
