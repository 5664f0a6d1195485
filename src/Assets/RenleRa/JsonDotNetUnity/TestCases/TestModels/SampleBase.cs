/*
 * A model pair for serialization: a base with text, a number and a Vector3, and a child that adds
 * a list and an int-keyed dictionary of SimpleClassObject.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.RenleRa.JsonDotNetUnity.TestCases.TestModels
{
    public class SampleBase
    {
        public string TextValue { get; set; }
        public int NumberValue { get; set; }
        public Vector3 VectorValue { get; set; } 
    }

    public class SampleChild : SampleBase
    {
        public List<SimpleClassObject> ObjectList { get; set; }
        public Dictionary<int, SimpleClassObject> ObjectDictionary { get; set; } 
    }
}
