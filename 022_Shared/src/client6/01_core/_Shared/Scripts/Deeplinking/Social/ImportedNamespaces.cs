// SkipHandlingDeeplinkOnFirstLoginController imports these namespaces (other products' VK posting and actions
// libraries) but uses none of their types; declared for its using directives.
namespace Ng.POST.VK
{
}

namespace Psf.Actions
{
}
