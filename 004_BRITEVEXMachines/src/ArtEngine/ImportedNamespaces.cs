// Namespaces of the standalone ArtEngine library that first-commit files import from other versions although
// nothing they use comes from them (the art engine they use is BRITEVEX.Machines.SlotEngine.ArtEngine.*, and no
// source of the first commit declares these): declared so those imports stay valid.
namespace ArtEngine.Base.ArtEngine.Loader
{
}

namespace ArtEngine.Core.ArtEngine.Config
{
}

namespace ArtEngine.CrossSlot.MachineDecorator.FakeReels
{
}
