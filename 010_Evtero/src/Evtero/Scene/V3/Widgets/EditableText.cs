using System;
using System.Text;

namespace Evtero.Scene.V3.Widgets
{
    /// <summary>
    /// The text an editor keeps: typed characters are added while it is shorter than MaxLength (0: no limit), BackSpace
    /// takes the last one off, and a text set from code is cut to MaxLength. TextChanged gets each new text.
    /// </summary>
    public class EditableText
    {
        private string _text = string.Empty;
        private int _maxLength;

        public event Action<string> TextChanged;

        public string Text
        {
            get { return _text; }
            set
            {
                value = Limit(value ?? string.Empty);
                if (_text == value)
                    return;
                _text = value;
                TextChanged?.Invoke(value);
            }
        }

        /// <summary>Most characters the text takes (0: no limit); a longer text is cut to it.</summary>
        public int MaxLength
        {
            get { return _maxLength; }
            set
            {
                _maxLength = Math.Max(0, value);
                Text = _text;
            }
        }

        public int Length
        {
            get { return _text.Length; }
        }

        /// <summary>Adds a typed character; false when MaxLength is reached.</summary>
        public bool Append(char symbol)
        {
            if (_maxLength > 0 && _text.Length >= _maxLength)
                return false;
            Text = new StringBuilder(_text, _text.Length + 1).Append(symbol).ToString();
            return true;
        }

        /// <summary>Takes the last character off; false when the text is empty.</summary>
        public bool Backspace()
        {
            if (_text.Length == 0)
                return false;
            Text = _text.Substring(0, _text.Length - 1);
            return true;
        }

        private string Limit(string text)
        {
            return _maxLength > 0 && text.Length > _maxLength ? text.Substring(0, _maxLength) : text;
        }
    }
}
