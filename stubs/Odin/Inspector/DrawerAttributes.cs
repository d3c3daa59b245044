// Stand-in for the inspector's drawer attributes (Sirenix.OdinInspector): asset lists, inline editors, tables, sliders and ordering; markers that keep their arguments.
using System;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// Only two of Odin's inline editor modes are declared here. Odin also has modes such as
    /// GUIOnly, SmallPreview and FullEditor, so the numeric values here differ from Odin's.
    /// </summary>
    public enum InlineEditorModes
    {
        GUIAndPreview,
        LargePreview
    }

    /// <summary>
    /// Boxed is the only object field mode here. Odin also has Foldout, Hidden and
    /// CompletelyHidden.
    /// </summary>
    public enum InlineEditorObjectFieldModes
    {
        Boxed
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class AssetListAttribute : Attribute
    {
        public string Path { get; set; }
        public bool AutoPopulate { get; set; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class InlineEditorAttribute : Attribute
    {
        public InlineEditorModes InlineEditorMode;
        public InlineEditorObjectFieldModes ObjectFieldMode;
        public bool Expanded { get; set; }

        public InlineEditorAttribute(InlineEditorModes inlineEditorMode)
        {
            InlineEditorMode = inlineEditorMode;
        }

        public InlineEditorAttribute(InlineEditorModes inlineEditorMode, InlineEditorObjectFieldModes objectFieldMode)
        {
            InlineEditorMode = inlineEditorMode;
            ObjectFieldMode = objectFieldMode;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class TableMatrixAttribute : Attribute
    {
        public string DrawElementMethod { get; set; }
        public bool ResizableColumns { get; set; }
        public bool HideColumnIndices { get; set; }
        public bool HideRowIndices { get; set; }
        public bool SquareCells { get; set; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class MinMaxSliderAttribute : Attribute
    {
        public float MinValue;
        public float MaxValue;

        public MinMaxSliderAttribute(float minValue, float maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class PropertyOrderAttribute : Attribute
    {
        public float Order;

        public PropertyOrderAttribute(float order)
        {
            Order = order;
        }
    }
}
