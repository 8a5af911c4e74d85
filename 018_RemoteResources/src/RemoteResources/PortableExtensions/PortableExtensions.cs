namespace RemoteResources.PortableExtensions
{
}
