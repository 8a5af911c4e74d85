// Imported by NreGameApi (Main/SourceCode/SlotMachine.Shared/API), which takes no type from it; declared for the using directive.
namespace BRITEVEX.Shared.StateSaver
{
}
