// Namespaces the registration-reminder files import and use no type of.
namespace BRITEVEX.Shared.Common.Dispatching { }
