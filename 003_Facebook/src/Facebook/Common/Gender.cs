namespace Facebook.Common.Model
{
    public enum Gender
    {
        Male,
        Female,
        Other,

        None = Other,       // names the facebook DataExtensions read
        Unknown = Other,
    }
}
