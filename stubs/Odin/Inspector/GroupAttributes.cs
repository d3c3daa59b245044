// Stand-in for the inspector's layout group attributes (Sirenix.OdinInspector): tabs, boxes, rows and toggle groups; markers that keep their arguments.
using System;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// This and the other group attributes derive from Attribute alone and keep no group id. In
    /// Odin they derive from PropertyGroupAttribute, whose group id and order join members into one
    /// group.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class TabGroupAttribute : Attribute
    {
        public string TabName;
        public bool UseFixedHeight;
        public float Order;

        public TabGroupAttribute(string tab, bool useFixedHeight = false, float order = 0)
        {
            TabName = tab;
            UseFixedHeight = useFixedHeight;
            Order = order;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class BoxGroupAttribute : Attribute
    {
        public string GroupName;
        public bool ShowLabel;
        public bool CenterLabel;
        public float Order;

        public BoxGroupAttribute(string group, bool showLabel = true, bool centerLabel = false, float order = 0)
        {
            GroupName = group;
            ShowLabel = showLabel;
            CenterLabel = centerLabel;
            Order = order;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class HorizontalGroupAttribute : Attribute
    {
        public float Width { get; set; }
        public int MarginLeft { get; set; }
        public int MarginRight { get; set; }
        public float Order { get; set; }
        public string Title { get; set; }

        public HorizontalGroupAttribute(float width = 0, int marginLeft = 0, int marginRight = 0, float order = 0)
        {
            Width = width;
            MarginLeft = marginLeft;
            MarginRight = marginRight;
            Order = order;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class ToggleGroupAttribute : Attribute
    {
        public string ToggleMemberName;
        public float Order;
        public string GroupTitle;

        public ToggleGroupAttribute(string toggleMemberName, float order = 0, string groupTitle = null)
        {
            ToggleMemberName = toggleMemberName;
            Order = order;
            GroupTitle = groupTitle;
        }
    }
}
