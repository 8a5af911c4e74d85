/*
 * Pre-login dialog events keyed by a dialog type and an action string. PreLoginFbDialogBase
 * converts the FbDialogTypes value to its integer before passing it on, and each subclass fixes
 * one action: impression, cancel or completed.
 */
using BRITEVEX.Shared.Analytics.EventStreaming.Service;

namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public abstract class PreLoginFbDialogBase : PreloginFbDialogEvent
    {        
        /// <summary>
        /// The cast sends the enum's underlying number, so renumbering FbDialogTypes changes the
        /// value that is reported.
        /// </summary>
        protected PreLoginFbDialogBase(FbDialogTypes type_id, string action)
            : base((int)type_id, action)
        { 
        } 
    }

    public class PreLoginFbDialogImpressionSuccess : PreLoginFbDialogBase
    {
		public PreLoginFbDialogImpressionSuccess(FbDialogTypes type_id) 
             : base(type_id, "IMPRESSION_SUCCCES")
		{ 
		} 
    }

    public class PreLoginFbDialogActionCancel : PreLoginFbDialogBase
    {
		public PreLoginFbDialogActionCancel(FbDialogTypes type_id) 
            : base(type_id, "ACTION_CANCEL")
		{ 
		} 
    }

    public class PreLoginFbDialogActionCompleted : PreLoginFbDialogBase
    {
		public PreLoginFbDialogActionCompleted(FbDialogTypes type_id) 
            : base(type_id, "ACTION_COMPLETED")
		{ 
		} 
    }
}
