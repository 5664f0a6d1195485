/*
 * Plain models with public get/set properties that Json.NET can write and fill. The subclass adds
 * one string on top of the base fields.
 */
using System.Collections.Generic;

namespace RenleRa.Json.Examples
{
    public class JNSimpleObjectModel
    {
        public int IntValue { get; set; }
        public float FloatValue { get; set; }
        public string StringValue { get; set; }
        public List<int> IntList { get; set; } 
        public JNObjectType ObjectType { get; set; }
    }

    public class JNSubClassModel : JNSimpleObjectModel
    {
        public string SubClassStringValue { get; set; }
    }
}
