/*
 * Art-engine step that closes a popup opened for an art resource node. If the condition holds, it
 * looks up the node's ConfigPopup in AnimationRepository.PopupCollection, removes the entry and
 * closes the popup with a close or close-and-share result, then ends immediately.
 */
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.SlotEngine.Managers;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class CloseArtExec : BaseExec
    {
        private readonly string _condition;
        private readonly string _resId;
        private readonly bool _isShare;

        public CloseArtExec(string condition, string resId, bool isShare)
            : base(null)
        {
            _condition = condition;
            _resId = resId;
            _isShare = isShare;
        }

        public override void Exec(AnimationContext context)
        {
            // A false condition ends the step without logging it.
            if (!_condition.GetCondition(context.Message))
            {
                context.Ended();
                return;
            }
            base.Exec(context);

            var node = GetResource<AbstractNode>(_resId, context.Message);
            ConfigPopup popup;
            // Needs AnimationRepository from Init; a missing node or a node with no registered
            // popup simply skips closing.
            if (node != null && AnimationRepository.PopupCollection.TryGetValue(node, out popup))
            {
                // The entry goes before DoClose, so a later close of the same node finds nothing
                // to close.
                AnimationRepository.PopupCollection.Remove(node);
                popup.DoClose(_isShare ? SharingPopupResult.CloseAndShare : SharingPopupResult.Close);
            }

            // Always finishes synchronously, whether or not a popup was closed.
            context.Ended();
            context.Executing.Remove(this);
        }
    }
}
