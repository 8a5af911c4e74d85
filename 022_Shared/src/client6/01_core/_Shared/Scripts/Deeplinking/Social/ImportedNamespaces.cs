namespace Ng.POST.VK
{
}

namespace Psf.Actions
{
}
