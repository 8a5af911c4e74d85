/*
 * Asynchronous events a network raises when its native dialog opens and closes.
 */
using System;
using System.Threading.Tasks;

namespace SocialNetwork.Features
{
    public interface INativeDialogFeature
    {
        event Func<Task> NativeDialogOpened;
        event Func<Task> NativeDialogClosed;
    }
}
