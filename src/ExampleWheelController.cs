/*
 * Spins a Rigidbody around its local x axis while the up or down arrow is held. The resulting spin
 * goes into a material float on another renderer, clamped to ±0.25.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class ExampleWheelController : MonoBehaviour {
    public float acceleration;
    public Renderer motionVectorRenderer;

    private Rigidbody m_Rigidbody;

    static class Uniforms {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    private void Start() {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    private void Update() {
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);

        // Spin is divided by 100 and its sign flipped before clamping: an x angular velocity of
        // -40 gives 0.4, which is clamped to 0.25.
        float motionAmount = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
    }
}
