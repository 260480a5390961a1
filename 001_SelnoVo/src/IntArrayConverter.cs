// Stores an int[] option as a comma-separated string and reads it back (SelnoVo/Config.cs imports it from CC).
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace CC
{
    internal class IntArrayConverter : TypeConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }
            return text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(part => int.Parse(part.Trim(), CultureInfo.InvariantCulture)).ToArray();
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            int[] array = value as int[];
            if (destinationType == typeof(string) && array != null)
            {
                return string.Join(",", array.Select(item => item.ToString(CultureInfo.InvariantCulture)));
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
