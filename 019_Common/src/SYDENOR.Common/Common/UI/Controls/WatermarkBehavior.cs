/*
 * Shows placeholder text in a text edit while the edit is empty and not being edited. When the
 * soft keyboard shows for this edit, the editing flag is set and the placeholder is cleared. When
 * it hides, the flag is cleared and the placeholder is restored if the text is blank. Dispose
 * detaches the input manager handlers.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Graphics;
using Evtero.MVC;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.Network;

namespace SYDENOR.Common.UI.Controls
{
	public class WatermarkBehavior : IDisposable
	{
		private readonly TTFTextEdit _textEdit;
		private readonly string _watermark;
		private bool _isEditing;

		public bool IsEditing => _isEditing;

		public WatermarkBehavior(TTFTextEdit textEdit, string watermark)
		{
			_textEdit = textEdit;
			_textEdit.TextChanging += OnTextChanging;
			_watermark = watermark;
			textEdit.Game.Platform.InputManager.ShowingSoftInput += OnShowSoftInput;
			textEdit.Game.Platform.InputManager.HiddingSoftInput += OnHideSoftInput;
		}

		private void OnTextChanging(string oldText, string newText)
		{
			// Checks the edit's current Text rather than newText, and acts only while not editing.
			if (string.IsNullOrWhiteSpace(_textEdit.Text) && _isEditing == false)
			{
				_textEdit.Text = _watermark;
			}
		}

		private void OnHideSoftInput()
		{
			if (_isEditing)
			{
				_isEditing = false;

				if (string.IsNullOrWhiteSpace(_textEdit.Text))
				{
					_textEdit.Text = _watermark;
				}
			}
		}

		private void OnShowSoftInput(IEventListener listener)
		{
			if (_textEdit == listener)
			{
				_isEditing = true;

				// Any text equal to the watermark is treated as the placeholder and cleared.
				if (_textEdit.Text == _watermark)
				{
					_textEdit.Text = string.Empty;
				}
			}
		}

		public void Dispose()
		{
			_textEdit.Game.Platform.InputManager.ShowingSoftInput -= OnShowSoftInput;
			_textEdit.Game.Platform.InputManager.HiddingSoftInput -= OnHideSoftInput;
		}
	}
}
