/*
 * Chips data service: handlers subscribe per message type for typed or raw payloads and get an
 * IDisposable back, and reads fetch state by id or data by key array, optionally per machine id
 * and with retry. HasNewData and GetNewChips expose new chips, while the remaining calls set an
 * average bet, sync and clear.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Chips.Api.Model;

namespace BRITEVEX.Chips.Api.Service
{
    public interface IChipsService
    {
        Task<IDisposable> Subscribe<TData>(string messageType, Func<TData, Task> asyncHandler)
            where TData : class;

        Task<IDisposable> SubscribeForRawData(string messageType, Func<ChipsRawDataDto, Task> asyncHandler);

        Task<ChipsDtoModel> GetState(string id);

        Task<Model.ChipsRawDataDto> GetRawData(string[] keys);

        Task<Model.ChipsRawDataDto> GetRawDataByNativeName(string[] keys, int machineId = 0, bool makeRetry = false);

        Task<TData> GetData<TData>(string[] keys, int machineId = 0, bool makeRetry = false)
            where TData : class;
        
        bool HasNewData();

        ChipsDtoModel GetNewChips();

        void SetAverageBet(double averageBet);

        void SyncData();

        void ClearChips();
    }
}
