/*
 * Marks a string property with the byte offset and byte count of its fixed-width field, which
 * PldReader reads by reflection; both values are set only through the constructor.
 */
using System;

namespace bqc
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    class PldFieldAttribute : System.Attribute
    {
        private int start;
        private int length;

        public PldFieldAttribute(int start, int length)
        {
            Start = start;
            Length = length;
        }
        public int Start
        {
            get { return start; }
            private set { start = value; }
        }

        public int Length
        {
            get { return length; }
            private set { length = value; }
        }
    }
}
