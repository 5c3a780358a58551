/*
 * Parses a binding expression into either a literal string or a dotted property path, then
 * resolves it against a source object by reflection. Bind returns the literal unchanged, or walks
 * the path and passes the result through the optional Converter.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Reflection;

namespace Obrabex.Sdx.Controls.Bindings
{
    public class PropertyBinding
    {
        List<string> _paths = new List<string>();

        /// <summary>
        /// Lets a plain string be used wherever a PropertyBinding is expected; the string is parsed
        /// exactly as the constructor would parse it.
        /// </summary>
        public static implicit operator PropertyBinding(string bindingPath)
        {
            return new PropertyBinding(bindingPath);
        }

        public PropertyBinding(string bindingExpression)
        {
            Parse(bindingExpression);
        }

        public PropertyBinding(string bindingExpression, IValueConverter converter) : this(bindingExpression)
        {
            Converter = converter;
        }

        /// <summary>
        /// Literal bindings ignore the source, so null is accepted for them; only path bindings
        /// require a non-null source.
        /// </summary>
        public object Bind(object source)
        {
            if (IsBinding && source == null)
                throw new ArgumentNullException("source", "Binding cannot bind to null source");

            if (!IsBinding)
                return Value;

            if (Converter == null)
                return ReadProperty(source, Value);
            else
                return Converter.Convert(ReadProperty(source, Value));
        }

        public string Value { get; private set; }
        public IValueConverter Converter { get; set; }
        public bool IsBinding { get; private set; }

        /// <summary>
        /// A path is recognised only when an opening brace is the first character. For example,
        /// "{Name.Length}" gives IsBinding true and Value Name.Length, while "Price {{x}}" gives
        /// the literal Price {x}. Doubled braces act as escapes in both modes.
        /// </summary>
        private void Parse(string bindingPath)
        {
            if (bindingPath == null) throw new ArgumentNullException("bindingPath");

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bindingPath.Length; i++)
            {
                var chr = bindingPath[i];
                switch (chr)
                {
                    case '{':
                        if (bindingPath.Length > i + 1 && bindingPath[i + 1] == '{')
                        {
                            sb.Append("{");
                            i++;
                        }
                        else
                        {
                            // An unescaped opening brace anywhere after the start is rejected, so
                            // a path cannot be embedded inside a literal.
                            if (i > 0)
                                throw new FormatException("Invalid binding path");

                            IsBinding = true;
                        }
                        break;
                    case '}':
                        if (bindingPath.Length > i + 1 && bindingPath[i + 1] == '}')
                        {
                            sb.Append("}");
                            i++;
                        }
                        else
                        {
                            if (!IsBinding)
                                throw new FormatException("Invalid binding path");

                            // Anything after the closing brace is ignored, because parsing stops
                            // here.
                            Value = sb.ToString();
                            return;
                        }
                        break;
                    default:
                        sb.Append(chr);
                        break;
                }
            }

            // Reaching the end while still inside a path means the closing brace was missing.
            if (IsBinding)
                throw new FormatException("Invalid binding path");

            Value = sb.ToString();
        }

        /// <summary>
        /// An empty path returns the source itself, so "{}" binds to the item as a whole. Otherwise
        /// each dot-separated segment is looked up by name as a public property on the current
        /// value's runtime type. An unknown name throws BindingPathException carrying the root
        /// source type and the full path.
        /// </summary>
        protected static object ReadProperty(object source, string path)
        {
            if (String.IsNullOrEmpty(path))
                return source;

            string[] paths = path.Split('.');
            object ret = source;
            foreach (var p in paths)
            {
                PropertyInfo pi = ret.GetType().GetProperty(p);
                if (pi == null)
                    throw new BindingPathException(source.GetType(), path);

                ret = pi.GetValue(ret, null);
            }

            return ret;
        }
    }
}
