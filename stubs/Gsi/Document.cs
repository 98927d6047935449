// Stand-in for the add-in SDK of the host program that loads these add-ins; the host is not rebuilt here.
using System;
using System.Collections.Generic;

namespace Gsi
{
    public static class Document
    {
        static readonly Dictionary<String, String> settings = new Dictionary<String, String>();

        public static void Set(String name, String value)
        {
            settings[name] = value;
        }

        public static String Get(String name)
        {
            return settings.TryGetValue(name, out var value) ? value : null;
        }
    }
}
