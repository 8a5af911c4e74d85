/*
 * Describes how the collectibles album should be opened: where the request came from, what to do
 * after opening, and optionally which cards, albums or set are involved. Instances come only from
 * the static factories, and each factory fixes one post action. The With methods then change that
 * same instance and return it for chaining, so they never make a copy.
 */
using Core.Utils;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles {
    public class CollectiblesOpenAlbumSetting {
        public readonly CollectiblesOpenAlbumSource CollectiblesOpenAlbumSource;
        public readonly CollectiblesOpenAlbumPostAction CollectiblesOpenAlbumPostAction;
        public readonly CardModel[] CardModels;
        /// <summary>
        /// By default there are no affected albums, and AffectedSet is -1 for no set. Both are
        /// public and writable, unlike the three readonly fields.
        /// </summary>
        public int[] AffectedAlbums = Array<int>.Empty;
        public int AffectedSet = -1;

        private CollectiblesOpenAlbumSetting(CollectiblesOpenAlbumSource openAlbumSource, CollectiblesOpenAlbumPostAction postAction, CardModel[] cardModels) {
            CollectiblesOpenAlbumSource = openAlbumSource;
            CollectiblesOpenAlbumPostAction = postAction;
            CardModels = cardModels;
        }

        public static CollectiblesOpenAlbumSetting ToFirstAceSet(CollectiblesOpenAlbumSource openAlbumSource) {
            return new CollectiblesOpenAlbumSetting(openAlbumSource, CollectiblesOpenAlbumPostAction.OpenFirstAceSet, Array<CardModel>.Empty);
        }

        public static CollectiblesOpenAlbumSetting ToAceGame(CollectiblesOpenAlbumSource openAlbumSource) {
            return new CollectiblesOpenAlbumSetting(openAlbumSource, CollectiblesOpenAlbumPostAction.OpenFirstAceGame, Array<CardModel>.Empty);
        }

        /// <summary>
        /// The only factory that carries card models; every other factory passes an empty array.
        /// CardModels is therefore null only if a null array is passed here.
        /// </summary>
        public static CollectiblesOpenAlbumSetting ToAceSet(CardModel[] cards, CollectiblesOpenAlbumSource openAlbumSource) {
            return new CollectiblesOpenAlbumSetting(openAlbumSource, CollectiblesOpenAlbumPostAction.OpenAceSet, cards);
        }

        public static CollectiblesOpenAlbumSetting ToAlbum(CollectiblesOpenAlbumSource openAlbumSource) {
            return new CollectiblesOpenAlbumSetting(openAlbumSource, CollectiblesOpenAlbumPostAction.Nothing, Array<CardModel>.Empty);
        }

        public static CollectiblesOpenAlbumSetting ToBrandedSet(CollectiblesOpenAlbumSource openAlbumSource) {
            return new CollectiblesOpenAlbumSetting(openAlbumSource, CollectiblesOpenAlbumPostAction.OpenBrandedSet, Array<CardModel>.Empty);
        }

        /// <summary>
        /// Only a positive albumId is recorded. ToArchive(source, 12) sets AffectedAlbums to {12},
        /// while the default -1, or 0, leaves it empty.
        /// </summary>
        public static CollectiblesOpenAlbumSetting ToArchive(CollectiblesOpenAlbumSource openAlbumSource, int albumId = -1) {
            var openAlbumSetting = new CollectiblesOpenAlbumSetting(openAlbumSource, CollectiblesOpenAlbumPostAction.OpenArchive, Array<CardModel>.Empty);
            if (albumId > 0) {
                openAlbumSetting.WithAffectedAlbums(new[] { albumId });
            }
            return openAlbumSetting;
        }

        public static CollectiblesOpenAlbumSetting ToGallery(CollectiblesOpenAlbumSource openAlbumSource) {
            return new CollectiblesOpenAlbumSetting(openAlbumSource, CollectiblesOpenAlbumPostAction.OpenGallery, Array<CardModel>.Empty);
        }

        public static CollectiblesOpenAlbumSetting ToCraftingPreviewPopup(CollectiblesOpenAlbumSource openAlbumSource) {
            return new CollectiblesOpenAlbumSetting(openAlbumSource, CollectiblesOpenAlbumPostAction.OpenCraftingPreviewPopup, Array<CardModel>.Empty);
        }

        /// <summary>
        /// Replaces the array reference rather than appending. The caller's array is stored as is,
        /// so later changes to it show here.
        /// </summary>
        public CollectiblesOpenAlbumSetting WithAffectedAlbums(int[] affectedAlbums) {
            AffectedAlbums = affectedAlbums;
            return this;
        }

        /// <summary>
        /// Overwrites any earlier set id; passing -1 restores the no-set default.
        /// </summary>
        public CollectiblesOpenAlbumSetting WithAffectedSet(int setId) {
            AffectedSet = setId;
            return this;
        }
    }
}
