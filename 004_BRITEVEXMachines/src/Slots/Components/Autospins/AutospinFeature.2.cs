namespace BRITEVEX.Machines.Slots.Components.Autospins
{
    public partial class AutospinFeature
    {
        private bool _hasExternalBonus;

        /// <summary>
        /// The slot's own parameters (SlotComponentsConfig: the slot context's external bonus): a slot with an external bonus
        /// game keeps the "until bonus" autospins though no mini game of the factory stands for it.
        /// </summary>
        public AutospinFeature WithParams(bool hasExternalBonus)
        {
            _hasExternalBonus = hasExternalBonus;
            return this;
        }
    }
}
