/*
 * Defines interval actions that release a ResourceReference. On the first Update or on End, an
 * action in the Created state runs the before-unload step and then DoUnload, which calls Release
 * on the reference by default. It then goes to Run and finishes through HandleResult. The logging
 * base adds result checks and debug output that exists only in development builds.
 */
using System;
using Evtero;
using Evtero.Actions.Interval;
using Evtero.Diagnostics;
using Evtero.Runtime.Logging;
using Evtero.Scene.V3;
using SYDENOR.Common.Logging;
using BRITEVEX.Machines.Logging;
using XLog;
using Logger = XLog.Logger;

namespace BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions
{
	public class ReleaseResourceActionBase : LoggedResourceActionBase
	{
		protected readonly string Tag;
		protected readonly Logger Log;
		protected readonly ResourceReference ResourceReference;
		protected readonly ResourceReferenceToken ResourceReferenceToken;
		protected readonly Action<AbstractNode> BeforeUnloadAction;
		
		/// <summary>
		/// Moves through Created, ProcessingStarted, Run, HandlingResultStarted and Finished;
		/// UnloadResource reads it so no step runs twice.
		/// </summary>
		protected ResourceActionState State;

		public ReleaseResourceActionBase(string tag
			, ResourceReference resourceReference
			, ResourceReferenceToken resourceReferenceToken = null
			, Action<AbstractNode> beforeUnloadAction = null) {
			Tag = tag;
			Log = XLog.LogManager.Default.GetLogger(Tag);

			if (resourceReference == null) {
				throw new InvalidOperationException($"{Tag} - ResourceReference is null.");
			}

			ResourceReference = resourceReference;
			ResourceReferenceToken = resourceReferenceToken;
			BeforeUnloadAction = beforeUnloadAction;
		}

		/// <summary>
		/// Forces the unload to finish even if Update never ran, then lets the base action end.
		/// </summary>
		public override void End() {
			UnloadResource();
			base.End();
		}

		/// <summary>
		/// Update returns true once State is Finished, so an override of HandleResult that finishes
		/// later keeps the action updating.
		/// </summary>
		protected override bool Update(float elapsedtime, float lastupdatetime) {
			// If We call UnloadResource() and Resource is already unloaded
			// we need check that have done task or continue updating (finished or not).
			// Avoid problem that method Release or Dispose is worked but not checking that have done. 
			UnloadResource();
			return State == ResourceActionState.Finished;
		}

		/// <summary>
		/// Both checks run in one call, so a Created action with the default HandleResult reaches
		/// Finished in a single call. Later calls match neither state and do nothing.
		/// </summary>
		protected void UnloadResource() {
			if (State == ResourceActionState.Created) {
				ProceedResourceUnload();
			}

			if (State == ResourceActionState.Run) {
				HandleTask();
			}
		}

		protected virtual void ProceedResourceUnload() {
			State = ResourceActionState.ProcessingStarted;

			RunBeforeUnloadAction();
			DoUnload();
			
			State = ResourceActionState.Run;
		}

		protected virtual void HandleResult() {
			State = ResourceActionState.Finished;
		}

		protected virtual void DoUnload() {
			ResourceReference.Release();
		}

		private void HandleTask() {
			if (State == ResourceActionState.HandlingResultStarted) {
				return;
			}

			// The state is marked before HandleResult runs, and only HandleResult sets Finished.
			State = ResourceActionState.HandlingResultStarted;
			HandleResult();
		}

		/// <summary>
		/// The callback runs only when this release would drop the last reference (count 1). It
		/// must not retain or release the resource itself: if the count differs after the call, the
		/// action throws.
		/// </summary>
		protected virtual void RunBeforeUnloadAction() {
			if (ResourceReference.References == 1) {
				if (BeforeUnloadAction != null) {
					ulong references = ResourceReference.References;
					BeforeUnloadAction.Invoke(ResourceReference.Instance);
					if (references != ResourceReference.References) {
						throw new InvalidOperationException(
							$"{Tag} - Resource References Count was changed in Before Unload Action");
					}
				}
			}
		}
	}

	public class LoggedResourceActionBase : Evtero.Actions.Interval.AbstractIntervalAction
	{
		protected const string RetainId = "Retain";
		protected const string ReleaseId = "Release";

		protected void CheckResourceReferenceToken(string action, string resource, 
			ResourceResult resourceResult, ResourceResult resourceResultComparer = ResourceResult.None) {
			if (resourceResult != resourceResultComparer) {
				throw new InvalidOperationException(
					$"{action}ResourceAction - Can't run {action} Resource task. {resource} Resource Result: {resourceResult}");
			}
		}
		
		/// <summary>
		/// Calls are removed unless DEV_BUILD is defined, so their arguments are not evaluated in
		/// other builds.
		/// </summary>
		[System.Diagnostics.Conditional("DEV_BUILD")]
		protected void WriteToLogResourceAction(Logger log, string logText, ResourceReferenceToken token, bool retain = false)
		{
			var tokenInfo = token == null ? $"No ResourceReferenceToken for this action" : 
				$"{(retain ? $"Token.RetainResourceResult" : $"Token.ReleaseResourceResult")} '{(retain ? token.RetainResourceResult : token.ReleaseResourceResult)}'";

			log.Debug(SYDENOR.Common.Logging.LogCategory.Machine, $"{logText}, {tokenInfo}");
		}
	}
}
