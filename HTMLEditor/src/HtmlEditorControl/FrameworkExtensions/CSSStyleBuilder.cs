using System;
using System.Collections.Generic;
using System.Linq;

namespace HTMLEditor.HtmlEditorControl.FrameworkExtensions
{
    /// <summary>
    /// Edits an inline style text one property at a time. Properties keep their order; a changed
    /// property stays in its place and a new one goes to the end.
    /// </summary>
    public class CSSStyleBuilder
    {
        private readonly List<KeyValuePair<string, string>> _properties = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// Starts from the given style text, for example "width: 50%; color: red". Declarations
        /// without a ':' are dropped.
        /// </summary>
        public void Initialize(string cssText)
        {
            _properties.Clear();
            if (string.IsNullOrEmpty(cssText))
                return;

            foreach (var declaration in cssText.Split(';'))
            {
                int colon = declaration.IndexOf(':');
                if (colon <= 0)
                    continue;
                SetStyleValue(declaration.Substring(0, colon), declaration.Substring(colon + 1));
            }
        }

        /// <summary>
        /// Sets a property, matched by name without regard to case. A null or empty value removes
        /// it.
        /// </summary>
        public void SetStyleValue(string name, string value)
        {
            name = name.Trim().ToLowerInvariant();
            int index = _properties.FindIndex(p => p.Key == name);

            if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
            {
                if (index >= 0)
                    _properties.RemoveAt(index);
                return;
            }

            var property = new KeyValuePair<string, string>(name, value.Trim());
            if (index >= 0)
                _properties[index] = property;
            else
                _properties.Add(property);
        }

        public string CSSText
        {
            get { return string.Join(" ", _properties.Select(p => p.Key + ": " + p.Value + ";").ToArray()); }
        }
    }
}
