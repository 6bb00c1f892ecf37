using System;

namespace BelteZo.Models.Attributes
{
    /// <summary>
    /// Tells the linker to keep the marked type (and with AllMembers, every member of it), so
    /// JSON deserialization can still reach members that no code calls directly.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
    }
}
