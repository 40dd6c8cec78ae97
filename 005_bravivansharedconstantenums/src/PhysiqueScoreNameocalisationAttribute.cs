using System;

namespace bravivan.shared.constant.enums
{
    [AttributeUsage(AttributeTargets.Field)]
    public class PhysiqueScoreNameocalisationAttribute : Attribute
    {
        public string Name { get; private set; }

        /// <summary>
        /// Stores the value unchecked; null passes through and cannot change afterwards.
        /// </summary>
        public PhysiqueScoreNameocalisationAttribute(string strValue)
        {
            Name = strValue;
        }
    }
}
