/*
 * Runs two Json.NET round trips of the same JNSimpleObjectModel, one through a JSON string and one
 * through binary BSON in a MemoryStream. Each serializes the object, reads the result back into a
 * new object and logs one field to show the data survived.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using UnityEngine;

namespace RenleRa.Json.Examples
{
    public class JNSimpleObjectSample
    {
        public void Sample ()
        {
            // Create an object
            JNSimpleObjectModel myObject = new JNSimpleObjectModel
                                              {
                                                  IntValue = 5,
                                                  FloatValue = 4.98f,
                                                  StringValue = "Simple Object",
                                                  IntList = new List<int> { 4, 7, 25, 34 },
                                                  ObjectType = JNObjectType.BaseClass
                                              };
            // Serialize the object
            string serializedObject = JsonConvert.SerializeObject(myObject);
            // Deserialize the object
            JNSimpleObjectModel myOtherObject = JsonConvert.DeserializeObject<JNSimpleObjectModel>(serializedObject);
            // Logs 4, the number of items in IntList after the round trip.
            Debug.Log(myOtherObject.IntList.Count);
        }
    }

    public class JNBsonSample
    {
        public void Sample ()
        {
            // Create an object
            JNSimpleObjectModel myObject = new JNSimpleObjectModel
            {
                IntValue = 5,
                FloatValue = 4.98f,
                StringValue = "Simple Object",
                IntList = new List<int> {4, 7, 25, 34},
                ObjectType = JNObjectType.BaseClass
            };
            
            // Serialize the object
            byte[] serializedObject = new byte[0];
            // The writer's using block ends before ToArray, so everything it wrote is in the
            // stream. A MemoryStream still returns its bytes through ToArray after it is closed.
            using (MemoryStream ms = new MemoryStream())
            {
                using (BsonWriter writer = new BsonWriter(ms))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(writer, myObject);
                }
                serializedObject = ms.ToArray();
                // BSON is binary, so it is logged as Base64 text.
                string serializedObjectToPrint = Convert.ToBase64String(serializedObject);
                Debug.Log(serializedObjectToPrint);
            }

            // Deserialize the object
            JNSimpleObjectModel myOtherObject;
            // Reading starts from a fresh stream over the saved bytes. The default BsonReader
            // expects a single root object, which matches what was written.
            using (MemoryStream ms = new MemoryStream(serializedObject))
            {
                using (BsonReader reader = new BsonReader(ms))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    myOtherObject = serializer.Deserialize<JNSimpleObjectModel>(reader);
                }
            }
            if(myOtherObject != null)
                Debug.Log(myOtherObject.StringValue);
        }
    }
}
