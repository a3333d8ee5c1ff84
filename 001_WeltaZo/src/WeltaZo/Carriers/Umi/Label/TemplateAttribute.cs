/*
 * Attribute that tags a label class with a TemplateOption. Subclasses of a tagged class inherit
 * the tag, and the option can only be set through the constructor.
 */
using System;

namespace WeltaZo.Carriers.Umi.Label
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    internal class TemplateAttribute : Attribute
    {
        private WeltaZo.Carriers.Umi.Label.TemplateOption _option;

        public TemplateAttribute(WeltaZo.Carriers.Umi.Label.TemplateOption option)
        {
            this.Option = option;
        }

        public WeltaZo.Carriers.Umi.Label.TemplateOption Option
        {
            get { return this._option; }
            private set { this._option = value; }
        }
    }
}
