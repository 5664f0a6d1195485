/*
 * A model with a string, a float, a Guid and a Vector3, all settable.
 */
using System;
using UnityEngine;

public class SampleObject
{ 
    public string StringProperty { get; set; }
    public float FloatProperty { get; set; }
    public Guid GuidProperty { get; set; }
    public Vector3 VectorProperty { get; set; }
}
