/*
 * Attaches a second field-level string, separate from PhysiqueScoreNameAttribute, whose
 * constructor argument becomes the read-only Name property.
 */
using System;

namespace bravivan.shared.constant.enums
{
    [AttributeUsage(AttributeTargets.Field)]
    public class PhysiqueScoreNameLocalisationAttribute : Attribute
    {
        public string Name { get; private set; }

        public PhysiqueScoreNameLocalisationAttribute(string strValue)
        {
            Name = strValue;
        }
    }
}
