// Stand-in for the add-in SDK of the host program that loads these add-ins; the host is not rebuilt here.
using System;
using System.Collections.Generic;

namespace Gsi
{
    public abstract class ShallowContext
    {
        readonly Dictionary<DataParamType, Double> parameters = new Dictionary<DataParamType, Double>();

        public void SetParam(DataParamType type, Double value)
        {
            parameters[type] = value;
        }

        // Throws KeyNotFoundException when no value was handed in under that type.
        public Double GetParam(DataParamType type)
        {
            return parameters[type];
        }
    }
}
