// Imported by 022's GameIconProviderFactory (Src/Icons/IIconProviderFactory.cs), which takes no type from it; declared for the using directive.
namespace RemoteResources.Model
{
}
