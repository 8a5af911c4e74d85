/*
 * Assembles an AnticipatorActionSource from the resource configs and geometry gathered by the base
 * class, plus a list of anticipator presenters.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Contract;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Builder
{
    public class AnticipatorSourceBuilder : AnticipatorSourceBuilderBase
    {
        private List<IAnticipatorPresenter> _anticipatorPresenters;

        /// <summary>
        /// Write-only from outside; a source set here is reused by Build instead of a new one being
        /// created.
        /// </summary>
        public AnticipatorActionSource AnticipatorActionSource
        {
            private get;
            set;
        }

        public void SetAnticipatorPresenters(List<IAnticipatorPresenter> anticipatorPresenters)
        {
            _anticipatorPresenters = anticipatorPresenters;
        }

        public void AddAnticipatorPresenter(IAnticipatorPresenter anticipatorPresenter)
        {
            if (_anticipatorPresenters == null)
            {
                _anticipatorPresenters = new List<IAnticipatorPresenter>();
            }
            _anticipatorPresenters.Add(anticipatorPresenter);
        }

        /// <summary>
        /// The first call stores the created source in the property, so later calls return the same
        /// instance with its presenters reassigned. The presenters are null if none were set or
        /// added.
        /// </summary>
        public AnticipatorActionSource Build()
        {
            if (AnticipatorActionSource == null)
            {
                AnticipatorActionSource = new AnticipatorActionSource(AnticipationResourceConfigs, GameFieldGeometryModel);
            }

            AnticipatorActionSource.AnticipatorPresenters = _anticipatorPresenters;

            return AnticipatorActionSource;
        }
    }
}
