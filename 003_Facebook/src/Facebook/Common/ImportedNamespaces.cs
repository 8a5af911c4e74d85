namespace Facebook.Common.Contracts
{
}
