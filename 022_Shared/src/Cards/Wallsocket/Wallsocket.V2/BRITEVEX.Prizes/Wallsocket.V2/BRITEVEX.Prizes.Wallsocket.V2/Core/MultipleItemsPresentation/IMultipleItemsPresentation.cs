/*
 * Describes a presentation that attaches to a scene container, takes settings and is filled with
 * items built from models, then shows itself asynchronously. Deinitialize and Dettach are the
 * counterparts of Initialize and Attach.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene.V3;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Settings;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.View;

namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation
{
	public interface IMultipleItemsPresentation
	{
		void Attach(ContainerNode containerNode);
		void Dettach();

		void Configure(MultipleItemsPresentationSettings settings);
		/// <summary>
		/// The method is generic over the model type. Each model is handed to createItem to build
		/// its item, and the class constraint limits models to reference types.
		/// </summary>
		void Initialize<TItemModel>(TItemModel[] itemModels, Func<TItemModel, IMultipleItemsPresentationItem> createItem) where TItemModel : class;
		void Deinitialize();

		Task<Unit> ShowPresentation();
	}
}
