/*
 * Cancel sets IsCancelled before raising Cancelled, so handlers already see the flag set.
 */
using System;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class CancellationContextDto
    {
        public event Action Cancelled;
        public bool IsCancelled;

        public void Cancel()
        {
            IsCancelled = true;
            Cancelled?.Invoke();
        }
    }
}
