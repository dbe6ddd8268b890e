/*
 * Declares two attributes that replace fixed text with resource lookups, both passing a null
 * culture. The property page tab caption is looked up again on every read. The display name is
 * fetched on first read and then cached in the attribute instance.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Shared
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class LocalizedUltraPropertyPageAttribute : UltraPropertyPageAttribute
    {
        public LocalizedUltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType)
            : base(tabCaption, ultraPropControlType)
        {
        }

        public LocalizedUltraPropertyPageAttribute(string tabCaption, string ultraPropControlType)
            : base(tabCaption, ultraPropControlType)
        {
        }

        public override string TabCaption
        {
            get
            {
                return SR.GetUncustomizedString((CultureInfo)null, base.TabCaption);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    internal sealed class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private bool loaded;
        private string resourceName;
        private string displayName;

        public LocalizedDisplayNameAttribute(string resourceName)
        {
            this.resourceName = resourceName;
        }

        public override string DisplayName
        {
            get
            {
                // Once the flag is set, the first lookup's result, null included, is returned on
                // every later read.
                if (!this.loaded)
                {
                    this.loaded = true;
                    this.displayName = SR.GetString((CultureInfo)null, this.resourceName);
                }

                return this.displayName;
            }
        }
    }
}
