/*
 * Exceptions raised when binding data to cells: BindingException is the general failure, and
 * BindingPathException also records the source type and the path that could not be resolved.
 */
using System;

namespace Obrabex.Sdx.Controls.Bindings
{
    public class BindingException : Exception 
    {
        public BindingException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        public BindingException(string message) : this(message, null) 
        {

        }

        public BindingException() : this("Binding failed") 
        {

        }
    }

    public class BindingPathException : BindingException
    {
        /// <summary>
        /// The base message is fixed. Both arguments must be non-null, or ArgumentNullException is
        /// thrown after the base constructor has already run.
        /// </summary>
        public BindingPathException(Type sourceType, string path) : base("Invalid BindingPath")
        {
            if (sourceType == null) throw new ArgumentNullException("sourceType");
            if (path == null) throw new ArgumentNullException("path");

            SourceType = sourceType;
            BindingPath = path;
        }

        public Type SourceType { get; private set; }

        public string BindingPath { get; private set; }
    }
}
