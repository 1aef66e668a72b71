using System;

namespace PickGold
{
    /// <summary>
    /// Marks a method that may be packed into a CDelegate and run on the receiving side.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class DelegateAttribute : Attribute
    {
        public DelegateAttribute(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; private set; }
    }
}
