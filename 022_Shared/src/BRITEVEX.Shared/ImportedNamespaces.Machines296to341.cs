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
