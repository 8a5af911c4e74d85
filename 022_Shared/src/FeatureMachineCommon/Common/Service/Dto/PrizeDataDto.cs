/*
 * Payout data nested in a prize: package id and amount.
 */
using System;

namespace BRITEVEX.FeatureMachineCommon.Common.Service.Dto
{
    public class PrizeDataDto
    {
        public Int32 packageId;
        public double amount;
    }
}
