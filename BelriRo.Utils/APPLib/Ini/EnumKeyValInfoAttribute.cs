/*
 * Attribute carrying one string, Keyval, set from its constructor argument.
 */
using System;

namespace BelriRo.Utils.APPLib.Ini
{
    public class EnumKeyValInfoAttribute : Attribute
    {
        public string Keyval;
        public EnumKeyValInfoAttribute(string str)
        {
            Keyval = str;
        }
    }
}
