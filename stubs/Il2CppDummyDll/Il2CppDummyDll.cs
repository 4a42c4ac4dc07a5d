// Stand-in for the Il2CppDummyDll attributes left by decompilation: they only carry a metadata token or a field offset string.
using System;

namespace Il2CppDummyDll
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public class TokenAttribute : Attribute
    {
        public string Token { get; set; }
    }

    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public class FieldOffsetAttribute : Attribute
    {
        public string Offset { get; set; }
    }
}
