/*
 * Attaches a fixed string name to a field. The constructor sets the name once, the property
 * exposes it read-only, and derived classes inherit the attribute.
 */
using System;

namespace WeltaZo.Carriers.FdxLib.Labels
{
    /// <summary>
    /// Gives a field a name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    internal class FdxNameAttribute : Attribute
    {
        private string name;

        public FdxNameAttribute(string name)
        {
            Name = name;
        }

        public string Name
        {
            get
            {
                return name;
            }
            private set
            {
                name = value;
            }
        }
    }
}
