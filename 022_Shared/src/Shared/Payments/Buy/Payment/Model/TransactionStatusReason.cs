using System;

namespace BRITEVEX.Shared.Payments.Model
{
    /// <summary>
    /// Status reason statuses. Used by Flurry and Offers, but not implemented yet.
    /// </summary>
    public enum TransactionStatusReason : Byte
    {
        ApprovedByClearingCompany = 0x09,

        CanceledByUser = 0x0B,

        ApprovedByServer = 0x0E
    }
}
