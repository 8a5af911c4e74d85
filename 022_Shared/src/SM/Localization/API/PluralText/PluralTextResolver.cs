using System;
using System.Collections.Generic;
using System.Globalization;
using Evtero.Scene.V3;

namespace SM.Localization.API.PluralText
{
    public class PluralTextResolver : IPluralTextResolver
    {
        private static readonly PluralForm[] Forms = (PluralForm[])Enum.GetValues(typeof(PluralForm));

        private readonly Func<AbstractNode, string> _textOf;
        private readonly string _language;
        private readonly Dictionary<PluralForm, string> _texts;

        public PluralTextResolver(Func<AbstractNode, string> textOf, string language = null)
            : this(textOf, language ?? CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, null)
        {
        }

        private PluralTextResolver(Func<AbstractNode, string> textOf, string language, Dictionary<PluralForm, string> texts)
        {
            _textOf = textOf ?? throw new ArgumentNullException(nameof(textOf));
            _language = language;
            _texts = texts;
        }

        public IPluralTextResolver InitFromArt(AbstractNode art, string template)
        {
            var texts = new Dictionary<PluralForm, string>();
            foreach (var form in Forms)
            {
                var node = art.FindById<AbstractNode>(string.Format(template, form.ToString().ToLowerInvariant()));
                var text = node == null ? null : _textOf(node);
                if (!string.IsNullOrEmpty(text))
                    texts[form] = text;
            }
            if (!texts.ContainsKey(PluralForm.Other))
                throw new InvalidOperationException("The art has no text " + string.Format(template, "other"));
            return new PluralTextResolver(_textOf, _language, texts);
        }

        public string Resolve(long number)
        {
            if (_texts == null)
                throw new InvalidOperationException("Resolve on a resolver not initialized from art (call InitFromArt)");
            return _texts.TryGetValue(PluralRules.For(_language, number), out var text) ? text : _texts[PluralForm.Other];
        }
    }
}
