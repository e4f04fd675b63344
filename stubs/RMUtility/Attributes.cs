// Stand-in for RMUtility, the maker's utility library: the enum display-name attribute and the
// observable collection.
using System;

namespace RMUtility
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDisplayNameAttribute : Attribute
    {
        public EnumDisplayNameAttribute(string displayName)
        {
        }
    }
}

namespace RMUtility.Collections
{
    public class ObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
    {
    }
}
