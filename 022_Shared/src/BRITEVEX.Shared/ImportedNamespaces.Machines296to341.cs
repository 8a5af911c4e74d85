// Namespaces of other versions that the component files of machines 296..341 import although nothing they use
// comes from them (no file of the first commit declares them; the types those files name stand elsewhere):
// declared so those imports stay valid.
namespace BRITEVEX.Shared.ActionHandling
{
}

namespace BRITEVEX.Shared.BackOffice.ClientSideTranslation
{
}

namespace BRITEVEX.Shared.Common.Impl
{
}

namespace BRITEVEX.Shared.Common.Interfaces
{
}

namespace BRITEVEX.Shared.Common.Messaging
{
}

namespace BRITEVEX.Shared.Common.Messaging.Events
{
}

namespace BRITEVEX.Shared.Common.Steps
{
}

namespace BRITEVEX.Shared.Common.Steps.Common
{
}

namespace BRITEVEX.Shared.Common.Utils
{
}

namespace BRITEVEX.Shared.Common.Views.Overlays.Commands
{
}

namespace BRITEVEX.Shared.ConfigSelector
{
}

namespace BRITEVEX.Shared.Constants
{
}

namespace BRITEVEX.Shared.Json.Parsers
{
}

namespace BRITEVEX.Shared.ModelExtensions
{
}

namespace BRITEVEX.Shared.Reporting
{
}

namespace BRITEVEX.Shared.Sounds
{
}

namespace BRITEVEX.Shared.TaggedLogging
{
}

namespace BRITEVEX.Shared.Common.Views.TopBar
{
}
