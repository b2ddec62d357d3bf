/*
 * Assembly-level attribute holding a documentation URL; the parameterless constructor leaves it an
 * empty string, not null.
 */
using System;

namespace Garvovex.Burn.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class DocUrlAttribute : Attribute
    {
        public string DocUrl { get; set; }
        public DocUrlAttribute(string url)
        {
            DocUrl = url;
        }

        public DocUrlAttribute()
        {
            DocUrl = string.Empty;
        }
    }
}
