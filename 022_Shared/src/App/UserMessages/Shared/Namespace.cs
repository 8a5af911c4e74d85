namespace App.UserMessages.Shared
{
}
