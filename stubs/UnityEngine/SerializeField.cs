// Stand-in for Unity's UnityEngine.SerializeField: marks the fields that a scene sets.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
