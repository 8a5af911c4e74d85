/*
 * Popup shown at the end of free spins. It reports the win and the spin count and can let the user
 * opt into sharing. It is configured through chained With methods after construction, and
 * WithParams also switches the root to its show state. Any back button closes it: background sound
 * off, hide state, then completion with Share or Close.
 */
using System.Collections.Generic;
using System.Globalization;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Machines.UI;
using SM.TextValueFormatter.Contracts;

namespace BRITEVEX.Machines.Slots.Components.SeparatedFreespinsPopup
{
	[MachinesSceneResource("slot/popups/freespins/win/scene.object")]
	public class PartitionedEndFreespinsPopup : PopupV3<SharingPopupResult>
	{
		private const string HideStateName = "default";
		private const string ShowStateName = "show";

		private readonly ControlNode _root;
		private readonly ControlNode _soundBg;
		private readonly List<AbstractNode> _totalWinText;
		private readonly List<AbstractNode> _spinsText;
		private readonly List<AbstractNode> _formulaText;
		private readonly List<ButtonNode> _backButtons;
		private readonly CheckBoxNode _share;

		private bool _sharingOption;
		private IValueFormatter _formatter;

		public PartitionedEndFreespinsPopup(ContainerNode node, IHierarchicContentManager contentManager)
			: base(node, contentManager)
		{
			// _root is null when the scene root is not a ControlNode, and SendState then does
			// nothing.
			_root = _sceneObject as ControlNode;
			_soundBg = _sceneObject.BfSearch<ControlNode>("sound_bg");
			_totalWinText = _sceneObject.FindAllById<AbstractNode>("txt_totalWin");
			_spinsText = _sceneObject.FindAllById<AbstractNode>("txt_spins");
			_formulaText = _sceneObject.FindAllById<AbstractNode>("txt_formulaText");
			_share = _sceneObject.BfSearch<CheckBoxNode>("share");
			_backButtons = _sceneObject.FindAllById<ButtonNode>("btn_backToGame");

			// Several back buttons may exist, and all share one handler. It detaches from every
			// button on the first click, so repeated clicks cannot close the popup twice.
			foreach (var button in _backButtons)
			{
				button.Clicked += OnBackButtonClicked;
			}
		}

		public virtual PartitionedEndFreespinsPopup WithFormatter(IValueFormatter formatter)
		{
			_formatter = formatter;
			return this;
		}

		public virtual PartitionedEndFreespinsPopup WithSpinsWin(int spinsWin)
		{
			// Groups thousands with a comma whatever the culture: 12345 becomes "12,345".
			_spinsText.ChangeText(spinsWin.ToString("N0", new NumberFormatInfo { NumberGroupSeparator = "," }));
			return this;
		}

		public virtual PartitionedEndFreespinsPopup WithParams(double totalWin)
		{
			// Call WithFormatter before this, because the formatter is used only if it is already
			// set.
			_totalWinText.ChangeText(_formatter != null ? _formatter.Format(totalWin) : totalWin.ToCommaSeparatedStringWithFractional());
			SendState(ShowStateName);
			return this;
		}

		public virtual PartitionedEndFreespinsPopup WithFormula(double win, int multiplier, double totalWin)
		{
			// Writes the formula as "win X multiplier = total", with the multiplier formatted by
			// the current culture.
			_formulaText.ChangeText(string.Format("{0} X {1} = {2}", win.ToCommaSeparatedStringWithFractional(), multiplier,
				totalWin.ToCommaSeparatedStringWithFractional()));
			return this;
		}

		public virtual PartitionedEndFreespinsPopup WithSharing(bool sharingOption)
		{
			_sharingOption = sharingOption;
			if (_share != null)
			{
				_share.Visible = sharingOption;
			}
			return this;
		}

		public virtual PartitionedEndFreespinsPopup WithSharingState(bool sharingChecked)
		{
			if (_share != null)
			{
				_share.Checked = sharingChecked;
			}
			return this;
		}

		public virtual PartitionedEndFreespinsPopup WithBgSound(bool turnBgMusic = true)
		{
			if (turnBgMusic && _soundBg != null)
			{
				_soundBg.PostStateMachineEvent("play");
			}
			return this;
		}

		public virtual void BgSoundOff()
		{
			if (_soundBg != null)
			{
				_soundBg.PostStateMachineEvent("off");
			}
		}

		private void OnBackButtonClicked()
		{
			foreach (var button in _backButtons)
			{
				button.Clicked -= OnBackButtonClicked;
			}

			// The result is Share only if sharing was offered, the checkbox exists and it is
			// checked. Every other case closes with Close.
			var result = _sharingOption && _share != null && _share.Checked ? SharingPopupResult.Share : SharingPopupResult.Close;
			OnDone(result);
		}

		/// <summary>
		/// Order: sound off, hide state, then DoClose with the result. It is protected so
		/// subclasses can close with a result of their own.
		/// </summary>
		protected void OnDone(SharingPopupResult result)
		{
			BgSoundOff();
			SendState(HideStateName);
			DoClose(result);
		}

		private void SendState(string id)
		{
			if (_root != null && _root.StateMachine != null)
			{
				_root.StateMachine.SendEvent(new ParamEvent<string>(id));
			}
		}

		/// <summary>
		/// Unsubscribing again does nothing if the click handler already ran. The content hierarchy
		/// is unloaded only when disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			foreach (var button in _backButtons)
			{
				button.Clicked -= OnBackButtonClicked;
			}

			base.Dispose(disposing);

			if (disposing)
			{
				ContentManager.UnloadHierarchy();
			}
		}
	}
}
