/*
 * Contract of the shiny wand service. Three events carry user-state and expiry models, and
 * properties of the same model types sit beside them. Async calls fetch user info, album info and
 * status, refresh the user state, or apply a wand to one card.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Api.Model.Dto;

namespace BRITEVEX.ShinyWand.Service
{
    public interface IShinyWandService
    {
        event Action<ShinyWandUserStateModel> UserStateUpdated;
        event Action<ShinyWandUserStateModel> WandsAdded;
        event Action<ShinyWandExpiredModel> WandsExpired;

        ShinyWandUserStateModel UserState { get; }
        ShinyWandAlbumsInfoModel AlbumInfo { get; }
        ShinyWandExpiredModel Expired { get; }

        Task<ShinyWandUserStateModel> GetInfo();
        Task<ShinyWandAlbumsInfoModel> GetAlbumsInfo();
        Task<ShinyWandStatus> GetShinyWandStatus();
        /// <summary>
        /// Takes an album id and a card id, and answers with an albums-info model, the same type
        /// that GetAlbumsInfo returns.
        /// </summary>
        Task<ShinyWandAlbumsInfoModel> ApplyCard(int albumId, int cardId);
        Task<ShinyWandUserStateModel> RefreshInfo();
    }
}
