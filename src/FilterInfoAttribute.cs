using System;

namespace TIS.Imaging
{
    /// <summary>
    /// Gives a filter class the display name that GetFilterInfo reports.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class FilterInfoAttribute : Attribute
    {
        public FilterInfoAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
