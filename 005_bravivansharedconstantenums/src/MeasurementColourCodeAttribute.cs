/*
 * Attaches string metadata to enum fields and reads it back. Get finds the field whose name
 * matches the value's ToString and returns that field's attribute of type T, or null when the
 * field has none.
 */
using System;
using System.Reflection;
using System.Linq;

namespace bravivan.shared.constant.enums
{
    [AttributeUsage(AttributeTargets.Field)]
    public class MeasurementColourCodeAttribute : Attribute
    {
        public string ColourCode { get; private set; }
        public MeasurementColourCodeAttribute(string strValue)
        {
            ColourCode= strValue;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class PhysiqueScoreColourAttribute : Attribute
    {
        public string Colour { get; private set; }
        public PhysiqueScoreColourAttribute(string strValue)
        {
            Colour=strValue;
        }
    }

    public static class EnumAttributes
    {
        public static T Get<T>(this Enum enumValue) where T:Attribute
        {
            // A value with no named member, such as (MeasurementColour)0, gives "0" from ToString,
            // GetMember then returns an empty array, and First throws InvalidOperationException.
            return enumValue.GetType()
                             .GetMember(enumValue.ToString())
                             .First()
                             .GetCustomAttribute<T>();
        }
    }
}
