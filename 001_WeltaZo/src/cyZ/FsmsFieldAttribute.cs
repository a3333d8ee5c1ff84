namespace cyZ
{
    using System;

    /// <summary>
    /// marks a reply property with the message field it is read from
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    internal class FsmsFieldAttribute : Attribute
    {
        private cAk field;

        public FsmsFieldAttribute(cAk field)
        {
            this.Field = field;
        }

        public cAk Field
        {
            get { return this.field; }
            protected set { this.field = value; }
        }
    }
}
