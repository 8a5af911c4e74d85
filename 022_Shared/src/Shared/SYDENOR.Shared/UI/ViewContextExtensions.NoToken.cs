/*
 * Adds popup overloads that take no token and forward to the token-taking versions with
 * CancellationToken.None. A popup shown through them cannot be cancelled by a token. One overload
 * takes a Popup<T> factory; the other takes a content view factory whose scene type must be an
 * AbstractNode.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene.V3;

namespace SYDENOR.Common.UI
{
    public static partial class ViewContextExtensions
    {
        public static Task<OperationResult<T>> CreateAndShowPopup<T>(this IViewContext viewContext, Func<Popup<T>> func)
        {
            return viewContext.CreateAndShowPopup(func, CancellationToken.None);
        }

        public static Task<OperationResult<T>> CreateAndShowPopup<T, TScene>(this IViewContext viewContext,
            Func<IContentViewWithResult<T, TScene>> func)
            where TScene : AbstractNode
        {
            return viewContext.CreateAndShowPopup(func, CancellationToken.None);
        }
    }
}
