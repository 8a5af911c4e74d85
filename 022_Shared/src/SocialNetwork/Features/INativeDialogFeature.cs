using System;
using System.Threading.Tasks;

namespace SocialNetwork.Features
{
    // A network that opens its own (native) dialogs over the game tells when one opens and when it closes.
    public interface INativeDialogFeature
    {
        event Func<Task> NativeDialogOpened;
        event Func<Task> NativeDialogClosed;
    }
}
