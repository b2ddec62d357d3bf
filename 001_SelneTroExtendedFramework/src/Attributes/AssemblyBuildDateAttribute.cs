using System;
using System.Globalization;

namespace SelneTro.ExtendedFramework.Attributes
{
    /// <summary>
    /// Build date (UTC) of an assembly, written into the assembly info as an invariant date string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class AssemblyBuildDateAttribute : Attribute
    {
        public AssemblyBuildDateAttribute(string buildDate)
        {
            BuildDate = DateTime.Parse(buildDate, CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        public DateTime BuildDate { get; private set; }
    }
}
