namespace SYDENOR.Common.Property
{
}
