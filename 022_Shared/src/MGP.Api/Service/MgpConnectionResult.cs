/*
 * Outcome of an MGP connection attempt, built only through Failed or Succeded: a failure carries
 * an optional exception and service code with an empty game id, and a success carries the game id
 * with service code 0 and no exception.
 */
using System;

namespace BRITEVEX.Mgp.Api.Service
{
    public struct MgpConnectionResult
    {
        public readonly bool IsSuccessful;
        public readonly Exception Exception;
        public readonly string GameId;
        public readonly int ServiceCode;

        private MgpConnectionResult(bool isSuccessful, int serviceCode, string gameId, Exception e = null)
        {
            IsSuccessful = isSuccessful;
            Exception = e;
            GameId = gameId;
            ServiceCode = serviceCode;
        }

        public static MgpConnectionResult Failed(Exception e = null, int serviceCode = 0)
        {
            return new MgpConnectionResult(false, serviceCode, string.Empty, e);
        }

        public static MgpConnectionResult Succeded(string gameId)
        {
            return new MgpConnectionResult(true, 0, gameId);
        }
    }
}
