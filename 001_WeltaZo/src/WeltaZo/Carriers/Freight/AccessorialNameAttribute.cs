using System;

namespace WeltaZo.Carriers.Freight
{
    /// <summary>
    /// The display name of a freight accessorial, set on its enum value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class AccessorialNameAttribute : Attribute
    {
        public AccessorialNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
