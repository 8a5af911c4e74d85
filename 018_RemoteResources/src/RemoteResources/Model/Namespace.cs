namespace RemoteResources.Model
{
}
