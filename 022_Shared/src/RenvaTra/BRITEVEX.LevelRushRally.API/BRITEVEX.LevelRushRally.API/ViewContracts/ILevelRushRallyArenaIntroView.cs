/*
 * Intro view contract for the rally arena. InitializeView takes intro data plus one milestone's
 * preview data and completes with Unit, and the view also exposes milestone views, a settable
 * preview position and per-index milestone positions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.LevelRushRally.API.ViewContracts.Data;
using SYDENOR.Common.Utils;

namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    public interface ILevelRushRallyArenaIntroView
    {
        float LandingTimeMs { get; }

        event Action PreviewAppeared;
        /// <summary>
        /// Handlers receive a float on each frame update.
        /// </summary>
        event Action<float> FrameUpdated;

        Task<Unit> InitializeView(
            LevelRushRallyArenaIntroViewData viewData,
            LevelRushRallyArenaMilestoneViewData previewData);

        IEnumerable<ILevelRushRallyArenaMilestoneView> MilestoneViews { get; }
        
        Vector2D PreviewPosition { get; set; }

        Vector2D CalculateMilestonePosition(int index);
    }
}
