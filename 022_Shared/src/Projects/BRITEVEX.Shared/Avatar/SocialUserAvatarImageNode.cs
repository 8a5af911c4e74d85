/*
 * Web image node that shows a social user's avatar: SetAvatarModel asks the model for an address
 * sized to the node's bounding rectangle and assigns the awaited result to Url.
 */
using System.Threading.Tasks;
using JetBrains.Annotations;
using Evtero;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.Social.User;

namespace BRITEVEX.Social.Avatar
{
    [UsedImplicitly( ImplicitUseTargetFlags.WithMembers )]
    public class SocialUserAvatarImageNode : WebImageNode
    {
        public SocialUserAvatarImageNode( Game game, WebImageLoader webImageLoader, bool loadInQueue = true ) : base( game, webImageLoader, loadInQueue )
        {
        }

        public async Task SetAvatarModel( SocialUserAvatarModel model )
        {
            // Width and height are read when the call starts, so the node's bounds should be set
            // before calling.
            Url = await model.GetUserAvatarUri( BoundingRect.Width, BoundingRect.Height );
        }
    }
}
