/*
 * Tests code that needs no loaded scene: the JSON samples, MaterialFactory, the wheel controller
 * and a filled tk2d sprite. Tests that create GameObjects reset Engine before and after, because
 * no Play does it for them. Logged captures what the Debug output receives while an action runs.
 */
using System;
using System.IO;
using RenleRa.Json.Examples;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

namespace GameTests
{
    public class NoSceneTests
    {
        /// <summary>
        /// Debug.Output is swapped for a StringWriter and restored in finally, so an exception from
        /// run does not leave later tests logging into the capture.
        /// </summary>
        static string Logged(Action run)
        {
            var log = new StringWriter();
            var before = Debug.Output;
            Debug.Output = log;
            try { run(); } finally { Debug.Output = before; }
            return log.ToString();
        }

        [Fact]
        public void TheJsonSamplesRoundTripAndLogWhatTheyRead()
        {
            Assert.Equal("4", Logged(() => new JNSimpleObjectSample().Sample()).Trim());
            var lines = Logged(() => new JNBsonSample().Sample()).Trim().Split('\n');
            Assert.Equal("Simple Object", lines[1].Trim());
            Assert.NotEmpty(Convert.FromBase64String(lines[0].Trim()));
        }

        [Fact]
        public void MaterialFactoryMakesNamesReusesAndDestroysMaterials()
        {
            // Asking for "Unlit/Texture" yields a material named "PostFX - Texture". A repeated
            // request returns the same instance, and an unknown shader throws ArgumentException.
            var factory = new MaterialFactory();
            var texture = factory.Get("Unlit/Texture");
            Assert.Equal("PostFX - Texture", texture.name);
            Assert.Same(texture, factory.Get("Unlit/Texture"));
            Assert.Throws<ArgumentException>(() => factory.Get("Hidden/None"));
            // Dispose destroys the cached materials. After one Engine.Step the old reference
            // compares equal to null through Unity's == operator, and the next Get builds a new
            // material.
            factory.Dispose();
            Engine.Step();
            Assert.True(texture == null);
            Assert.NotSame(texture, factory.Get("Unlit/Texture"));
        }

        [Fact]
        public void TheWheelSpinsWhileAnArrowIsHeldAndSetsTheClampedMotion()
        {
            // Holding UpArrow for 0.1 seconds with acceleration 500 must push the x angular
            // velocity below -40.
            Engine.Reset();
            var wheel = new GameObject("Wheel");
            wheel.AddComponent<Rigidbody>();
            var controller = wheel.AddComponent<ExampleWheelController>();
            controller.acceleration = 500;
            controller.motionVectorRenderer = new GameObject("Motion").AddComponent<MeshRenderer>();
            Input.SetKey(KeyCode.UpArrow, true);
            Engine.Run(0.1f);
            Input.SetKey(KeyCode.UpArrow, false);
            var spin = wheel.GetComponent<Rigidbody>().angularVelocity.x;
            Assert.True(spin < -40);
            // With no key held, another 0.1 seconds leaves the spin unchanged, and the motion
            // renderer's _MotionAmount is expected to be 0.25.
            Engine.Run(0.1f);
            Assert.Equal(spin, wheel.GetComponent<Rigidbody>().angularVelocity.x);
            Assert.Equal(0.25f, controller.motionVectorRenderer.material.GetFloat("_MotionAmount"));
            Engine.Reset();
        }

        [Fact]
        public void AFilledSpriteBuildsItsMeshWithTheFillApplied()
        {
            Engine.Reset();
            var go = new GameObject("Fill");
            var atlas = new GameObject("Atlas").AddComponent<tk2dSpriteCollectionData>();
            var fill = go.AddComponent<TimeManagerEngine.tk2dFilledSprite>();
            // With fillValue 0.25 on the sprite "bar", the expected results are vertex 1 at x =
            // -16, vertex 0 at x = -32 and uv[1].x = 0.25, each checked to three decimal places.
            fill.fillValue = 0.25f;
            fill.SetSprite(atlas, "bar");
            var vertices = go.GetComponent<MeshFilter>().mesh.vertices;
            Assert.Equal(-16f, vertices[1].x, 3);
            Assert.Equal(-32f, vertices[0].x, 3);
            Assert.Equal(0.25f, go.GetComponent<MeshFilter>().mesh.uv[1].x, 3);
            Engine.Reset();
        }
    }
}
