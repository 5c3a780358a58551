/*
 * Base for cell bindings driven by one PropertyBinding. Subclasses choose the cell type, and
 * ReadBinding resolves the binding against a source, throwing NullReferenceException when no
 * binding has been set.
 */
using System;

namespace Obrabex.Sdx.Controls.Bindings
{
    public abstract class SinglePropertyBinding : ICellBinding
    {
        public PropertyBinding Binding { get; set; }
        public SinglePropertyBinding(PropertyBinding binding)
        {
            Binding = binding;
        }

        public object ReadBinding(object source)
        {
            if (Binding == null)
                throw new NullReferenceException("Binding not set");
            return Binding.Bind(source);
        }

        public abstract BaseCell Bind(BaseCell existingCell, object source);
        public abstract BaseCell Bind(object source);
    }
}
