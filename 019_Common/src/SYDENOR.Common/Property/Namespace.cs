// Imported by BRITEVEX.Contracts.Property.IPropertyProvider, which uses no type of it: declared so the import stays valid.
namespace SYDENOR.Common.Property
{
}
