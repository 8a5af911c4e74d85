/*
 * Wraps an album model and builds one plain SetViewModel per set, in model order. The puzzle set
 * subclasses are never created here.
 */
using System.Linq;
using Linq.Extras;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.ViewModel
{
    public class AlbumViewModel
    {
        public readonly AlbumModel Model;
        public readonly SetViewModel[] AlbumViewModels;
        
        public AlbumViewModel(AlbumModel model)
        {
            Model = model;

            AlbumViewModels = Model.Sets.Select(setModel => {
                var setViewModel = new SetViewModel(setModel);
                return setViewModel;
            }).ToArray(Model.Sets.Length);
        }
    }
}
