/*
 * Carries what a slot game gets from preloading: the start response, resources, environment,
 * config, game and contest ids, a contest info task that may still be running, and a loading time.
 */
using System;
using System.Threading.Tasks;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Tournamania.API.Contest.Dto;

namespace BRITEVEX.Machines.Controllers.PreloaderResults
{
    public class SlotPreloaderResult
    {
        public StartGameResponseEx Response;
        public IResourceManager ResourceProvider;
        public GameEnvironment GameEnvironment;
        public IGameConfig GameConfig;
        public int GameId;
        public long ContestId;
        public Task<ContestInfoResponse> ContestInfoTask;
        public TimeSpan LoadingTime;
    }

}
