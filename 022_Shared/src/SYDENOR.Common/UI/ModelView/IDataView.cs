/*
 * Declares a scroll item view that takes a model with an integer tag. It also declares a binding
 * that adds data-to-view pairs and holds an InClassicRoom flag.
 */
using ContentSystem.Scenes;
using Evtero.MVC;
using System;

namespace SYDENOR.Common.UI.ModelView
{
    public interface IDataView<in TDataType> : IScrollItem, IDisposable
    {
        void SetData(TDataType model, int tag);
    }

    public interface IGameIconBinding : IDataViewBinding, IDisposable
    {
        bool InClassicRoom { get; set; }

        void TryAddBinding<TDataType, TViewType>()
            where TViewType : IDataView<TDataType>, IDisposableOwner;
    }
}
