// Stand-in for spine-unity's [SpineSlot] inspector attribute: marks a string field as a slot name.
using System;

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class SpineSlot : Attribute
    {
    }
}
