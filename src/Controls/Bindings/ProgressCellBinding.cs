/*
 * Builds progress cells whose minimum, maximum and value each come from a separate property
 * binding and are converted to long with Convert.ToInt64. All three bindings must be set before
 * Bind is called.
 */
using System;

namespace Obrabex.Sdx.Controls.Bindings
{
    public class ProgressCellBinding : ICellBinding
    {
        public PropertyBinding Min { get; set; }
        public PropertyBinding Max { get; set; }
        public PropertyBinding Value { get; set; }

        public ProgressCellBinding()
        {

        }

        public ProgressCellBinding(PropertyBinding min, PropertyBinding max, PropertyBinding value)
        {
            Min = min;
            Max = max;
            Value = value;
        }

        public BaseCell Bind(object source)
        {
            // A literal binding such as "100" yields the string 100, which Convert.ToInt64 turns
            // into 100L. A bound property can be of any type Convert.ToInt64 accepts.
            return new ProgressCell()
            {
                Minimum = Convert.ToInt64(Min.Bind(source)),
                Maximum = Convert.ToInt64(Max.Bind(source)),
                Value = Convert.ToInt64(Value.Bind(source))
            };     
        }

        public BaseCell Bind(BaseCell existing, object source)
        {
            // An existing ProgressCell is reused and its values are overwritten in the order
            // minimum, maximum, value. Any other cell is replaced by a fresh one.
            var pc = existing as ProgressCell;
            if (pc != null)
            {
                pc.Minimum = Convert.ToInt64(Min.Bind(source));
                pc.Maximum = Convert.ToInt64(Max.Bind(source));
                pc.Value = Convert.ToInt64(Value.Bind(source));
                return pc;
            }
            else
            {
                return new ProgressCell()
                {
                    Minimum = Convert.ToInt64(Min.Bind(source)),
                    Maximum = Convert.ToInt64(Max.Bind(source)),
                    Value = Convert.ToInt64(Value.Bind(source))
                };
            }           
        }
    }
}
