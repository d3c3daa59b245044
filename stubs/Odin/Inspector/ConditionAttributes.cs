// Stand-in for the inspector's condition and validation attributes (Sirenix.OdinInspector): ShowIf, HideIf, Required, InfoBox, OnValueChanged; markers that keep their arguments.
using System;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// Only Warning and Error are declared here, so Warning is 0 and Error is 1. Odin's
    /// InfoMessageType also has None and Info ahead of them.
    /// </summary>
    public enum InfoMessageType
    {
        Warning,
        Error
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class ShowIfAttribute : Attribute
    {
        public string MemberName;
        public object Value;
        public bool Animate;

        public ShowIfAttribute(string memberName, bool animate = true)
        {
            MemberName = memberName;
            Animate = animate;
        }

        public ShowIfAttribute(string memberName, object optionalValue, bool animate = true)
        {
            MemberName = memberName;
            Value = optionalValue;
            Animate = animate;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class HideIfAttribute : Attribute
    {
        public string MemberName;
        public bool Animate;

        public HideIfAttribute(string memberName, bool animate = true)
        {
            MemberName = memberName;
            Animate = animate;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class RequiredAttribute : Attribute
    {
        public string ErrorMessage;
        public InfoMessageType MessageType = InfoMessageType.Error;

        public RequiredAttribute()
        {
        }

        public RequiredAttribute(InfoMessageType messageType)
        {
            MessageType = messageType;
        }

        public RequiredAttribute(string errorMessage, InfoMessageType messageType)
        {
            ErrorMessage = errorMessage;
            MessageType = messageType;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class InfoBoxAttribute : Attribute
    {
        public string Message;
        public InfoMessageType InfoMessageType;

        public InfoBoxAttribute(string message, InfoMessageType infoMessageType)
        {
            Message = message;
            InfoMessageType = infoMessageType;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public sealed class OnValueChangedAttribute : Attribute
    {
        public string MethodName;

        public OnValueChangedAttribute(string methodName)
        {
            MethodName = methodName;
        }
    }
}
