namespace ArtEngine.Base.ArtEngine.Loader
{
}

namespace ArtEngine.Core.ArtEngine.Config
{
}

namespace ArtEngine.CrossSlot.MachineDecorator.FakeReels
{
}
