/*
 * Turns an album's sets into a flat list of view models for a grid that is ItemsPerRow, which is
 * three, cells wide. WithEmptyRowOfBegin and WithAlbumDisclaimer set flags on the builder and must
 * be called before BuildScroll; the flags persist across later builds. A leading row holds three
 * empty cells. The disclaimer is preceded by empty cells that pad the last row, so it always
 * starts a new row. Each set gets a badge URL and a click handler that reports the album, the
 * zero-based set index and false.
 */
namespace BRITEVEX.Shared.Collectibles.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using BRITEVEX.InApp.API.Model;
    using BRITEVEX.Shared.Collectibles.ViewModel;
    using BRITEVEX.Shared.Collectibles.Settings;
    using BRITEVEX.SlotoCards.API.Model;

    public class AlbumScrollModelBuilder
    {
        public const int ItemsPerRow = 3;

        private AlbumModel _albumModel;

        private bool _albumWithEmptyLineOfBegin;

        private AlbumDisclaimerViewModel _albumDisclaimerModel;

        public AlbumScrollModelBuilder WithAlbumDisclaimer()
        {
            _albumDisclaimerModel = new AlbumDisclaimerViewModel();

            return this;
        }

        public AlbumScrollModelBuilder WithEmptyRowOfBegin()
        {
            _albumWithEmptyLineOfBegin = true;

            return this;
        }

        public List<SetViewModelBase> BuildScroll(AlbumModel albumModel, Func<int, int, string> getBadgeLinkForSetLogo,
            UserMessageModel[] bannerModels, Action<AlbumModel, int, bool> setClickedAction)
        {
            // Stored in a field because ConvertToSetViewModels and the click handlers read the
            // album from here.
            _albumModel = albumModel;
            var setModels = ConvertToSetViewModels(setClickedAction, getBadgeLinkForSetLogo);
            var result = new List<SetViewModelBase>(setModels.Length);
            result.AddRange(setModels);

            if (_albumWithEmptyLineOfBegin)
                result = AddEmptyRowAtBegin(result);

            // When no disclaimer was requested, this returns the list unchanged.
            result = AddDisclaimer(result);

            return result;
        }

        private List<SetViewModelBase> AddDisclaimer(List<SetViewModelBase> dataList)
        {
            if (_albumDisclaimerModel == null)
                return dataList;

            // Example: 7 sets plus a 3-cell leading row make 10 items, so 2 empty cells are added
            // to reach 12, and the disclaimer lands at index 12, the first cell of a new row.
            AddEmptyToEndIfNeeded(dataList);

            dataList.Add(_albumDisclaimerModel);

            return dataList;
        }

        private void AddEmptyToEndIfNeeded(List<SetViewModelBase> dataList)
        {
            var emptyCount = GetEmptySetCount(dataList.Count, ItemsPerRow);

            for (var i = 0; i < emptyCount; i++)
            {
                var emptySetModel = new EmptySetViewModel();
                dataList.Add(emptySetModel);
            }
        }

        /// <summary>
        /// Pads allCount up to the next multiple of countPerRow. For example, 7 and 3 give rowCount
        /// 2; since 6 is not 7, the result is 3*3-7 = 2. For 9 and 3, or 0 and 3, the count already
        /// fits whole rows and the result is 0.
        /// </summary>
        public static int GetEmptySetCount(int allCount, int countPerRow)
        {
            var rowCount = allCount / countPerRow;
            if (rowCount * countPerRow == allCount)
                return 0;

            return (rowCount + 1) * countPerRow - allCount;
        }

        private SetViewModel[] ConvertToSetViewModels(Action<AlbumModel, int, bool> setClicked,
            Func<int, int, string> getBadgeLinkForSetLogo)
        {
            var count = _albumModel.Sets.Length;
            var setModels = new SetViewModel[count];

            for (var i = 0; i < count; i++)
            {
                // A copy made per iteration, because a for-loop variable is shared across
                // iterations and the click lambda would otherwise see its final value.
                var i1 = i;
                var setModel = _albumModel.Sets[i1];
                // The badge lookup gets the one-based set number (i1 + 1), while the click handler
                // receives the zero-based index.
                setModel.SetBrandedBadgeUrl(getBadgeLinkForSetLogo(_albumModel.Id, i1 + 1));

                var item = CreateSetViewModel(setModel);
                item.Clicked += () => setClicked(_albumModel, i1, false);

                setModels[i1] = item;
            }

            return setModels;
        }

        private static SetViewModel CreateSetViewModel(SetModel setModel)
        {
            // A set counted as branded in ThirdAlbum takes the puzzle view even if FourthAlbum
            // also lists it, because that check comes first.
            var isBrandedSet = CollectiblesSettings.SecondCollection.ThirdAlbum.HasBrandedSetId(setModel.Id);
            var isBrandedSantaSet = CollectiblesSettings.SecondCollection.FourthAlbum.HasBrandedSetId(setModel.Id);

            if (isBrandedSet)
            {
                return new PuzzleSetViewModel(setModel);
            }

            if (isBrandedSantaSet)
            {
                return new PuzzleSantaSetViewModel(setModel);
            }

            return new SetViewModel(setModel);
        }

        private static List<SetViewModelBase> AddEmptyRowAtBegin(List<SetViewModelBase> dataList)
        {
            var emptyRow = CreateEmptyLineModel();
            // Capacity is sized for the empty row plus the existing items, so adding them needs no
            // regrowth.
            var addedList = new List<SetViewModelBase>(dataList.Count + emptyRow.Length);

            addedList.AddRange(emptyRow);
            addedList.AddRange(dataList);

            return addedList;
        }

        private static EmptySetViewModel[] CreateEmptyLineModel()
        {
            var lineModels = new EmptySetViewModel[ItemsPerRow];
            for (var i = 0; i < ItemsPerRow; i++)
            {
                lineModels[i] = new EmptySetViewModel();
            }

            return lineModels;
        }
    }
}
