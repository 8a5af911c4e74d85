namespace Facebook.Common.DTO
{
    // https://developers.facebook.com/docs/graph-api/reference/user/permissions/v2.2
    public class PermissionDto
    {
        public const string Granted = "granted";
        public string permission { get; set; } // Describes a permission the user has currently given your app.
        public string status { get; set; } // Describes whether the user has granted or declined a permission.
    }
}
