/*
 * Declares an empty assembly-level attribute whose only information is its presence.
 */
using System;

namespace System.Drawing
{
    [AttributeUsage(AttributeTargets.Assembly)]
    internal class BitmapSuffixInSameAssemblyAttribute : Attribute
    {
        public BitmapSuffixInSameAssemblyAttribute()
        {
        }
    }
}
