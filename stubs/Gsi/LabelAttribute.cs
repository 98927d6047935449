// Stand-in for the add-in SDK of the host program that loads these add-ins; the host is not rebuilt here.
using System;

namespace Gsi
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public class LabelAttribute : Attribute
    {
        public LabelAttribute(String text)
        {
            Text = text;
        }

        public String Text { get; }
    }
}
