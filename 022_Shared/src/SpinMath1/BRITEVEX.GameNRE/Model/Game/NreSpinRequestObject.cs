/*
 * Spin request; NreGameApi.Spin sets clientGuid to a new Guid on every call.
 */
using System;

namespace BRITEVEX.GameNRE.Model.Game
{
    public class NreSpinRequestObject : NreRequestObject
    {
        public double totalBet;
        public NreServiceInfo serviceInfo;
        public Guid clientGuid;
        public string originId;
    }
}
