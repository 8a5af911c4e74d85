namespace Facebook.Common.Model
{
    public enum Gender
    {
        Male,
        Female,
        Other
    }
}
