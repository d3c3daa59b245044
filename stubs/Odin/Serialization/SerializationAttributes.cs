// Stand-in for the serializer's member attributes (Sirenix.Serialization): OdinSerialize marks a member the serializer writes; ExcludeDataFromInspector is an editor marker.
using System;

namespace Sirenix.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class OdinSerializeAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class ExcludeDataFromInspectorAttribute : Attribute { }
}
