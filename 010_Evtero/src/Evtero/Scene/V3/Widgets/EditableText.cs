/*
 * Holds a line of text with an optional length cap and raises TextChanged only when the stored
 * string really changes. Every edit path (Text, MaxLength, Append and Backspace) goes through the
 * Text setter, so truncation and notification happen in one place.
 */
using System;
using System.Text;

namespace Evtero.Scene.V3.Widgets
{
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
                // Null becomes empty and is truncated before the comparison, so a long value that
                // matches the current text after cutting raises no event.
                value = Limit(value ?? string.Empty);
                if (_text == value)
                    return;
                _text = value;
                TextChanged?.Invoke(value);
            }
        }

        public int MaxLength
        {
            get { return _maxLength; }
            set
            {
                // A negative value becomes 0, meaning no cap. Re-assigning Text truncates existing
                // text: "hello" with MaxLength 3 becomes "hel" and raises TextChanged.
                _maxLength = Math.Max(0, value);
                Text = _text;
            }
        }

        public int Length
        {
            get { return _text.Length; }
        }

        public bool Append(char symbol)
        {
            // Once the text is full, Append returns false and raises no event.
            if (_maxLength > 0 && _text.Length >= _maxLength)
                return false;
            Text = new StringBuilder(_text, _text.Length + 1).Append(symbol).ToString();
            return true;
        }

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
