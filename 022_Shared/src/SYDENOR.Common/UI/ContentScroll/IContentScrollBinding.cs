/*
 * Pairs data types with scroll view types and registers view factories. It resolves a view for a
 * data type and pushes untyped data into a view.
 */
using System;

namespace SYDENOR.Common.UI.ContentScroll
{
    public interface IContentScrollBinding
    {
        void Bind<TData, TView>()
            where TView: IContentScrollView<TData>;

        void RegisterViewFactory<TView>(Func<TView> factory)
            where TView : IContentScrollElement;

        void SetData(IContentScrollElement so, object data);
        IContentScrollElement Resolve(Type dataType);
    }
}
