/*
 * Tags a field with a string given at declaration, stored unchanged and read back through
 * reflection as Name.
 */
using System;

namespace bravivan.shared.constant.enums
{
    [AttributeUsage(AttributeTargets.Field)]
    public class PhysiqueScoreNameAttribute : Attribute
    {
        public string Name { get; private set; }

        public PhysiqueScoreNameAttribute(string strValue)
        {
            Name = strValue;
        }
    }
}
