/*
 * A settable text, number and Vector3 model. The empty public constructor lets serializers create
 * instances before filling in the properties.
 */
using UnityEngine;

namespace Assets.RenleRa.JsonDotNetUnity.TestCases.TestModels
{
    public class SimpleClassObject
    {
        public SimpleClassObject()
        {
        }

        public string TextValue { get; set; }
        public int NumberValue { get; set; }
        public Vector3 VectorValue { get; set; }
    }
}
