/*
 * A scroll item view that receives a data model plus an integer tag and can be disposed.
 */
using System;
using Evtero.MVC;

namespace SYDENOR.Common.UI.ModelView
{
	public interface IDataView<in TDataType> : IScrollItem, IDisposable
	{
		void SetData(TDataType model, int tag);
	}
}
