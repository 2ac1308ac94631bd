using UnityEngine;

/// <summary>
/// Example code for Example Scene 5.
/// Handles the movement of the character controller separate from the animation component,
/// but gets the deltaRotation and deltaPosition from the RootMotionComputer and uses it
/// to move the character.
/// </summary>
[AddComponentMenu("Mixamo/Demo/Root Motion Character")]
public class RootMotionCharacterControl : MonoBehaviour
{
    public RootMotionComputer computer;
    public CharacterController character;

    public float turningSpeed = 90f;
    void Start()
    {
        // Fallback lookups on this object. Start dereferences computer right after, so it must
        // exist by here.
        if (computer == null) {
            computer = GetComponent(typeof(RootMotionComputer)) as RootMotionComputer;
        }
        if (character == null) {
            character = GetComponent(typeof(CharacterController)) as CharacterController;
        }
        // Tell it that the RootMotionComputer is not applying motion directly to the
        // transform...
        computer.applyMotion = false;
        // ...and that the movement of the transform is managed externally.
        computer.isManagedExternally = true;
        // It doesn't need to compute the full three-dimensional motion of the transform.
        // We only want it to compute the motion on the Z axis.
        computer.computationMode = RootMotionComputationMode.ZTranslation;
        // Be sure to initialize it or you'll have a bad time.
        computer.Initialize();

        // Idle sits on layer 0 and Walk and Run on layer 1. Layer 1 weights fade over Idle, and at
        // full weight they cover it.
        GetComponent<Animation>()["Idle"].layer = 0;
        GetComponent<Animation>()["Idle"].wrapMode = WrapMode.Loop;
        GetComponent<Animation>()["Walk"].layer = 1;
        GetComponent<Animation>()["Walk"].wrapMode = WrapMode.Loop;
        GetComponent<Animation>()["Run"].layer = 1;
        GetComponent<Animation>()["Run"].wrapMode = WrapMode.Loop;
        GetComponent<Animation>().Play("Idle");
    }

    void Update()
    {
        float walkrun = 0;
        float run = 0;
        if (Input.GetKey(KeyCode.A)) {
            // Vector3.down turns left with A, and up turns right with D. turningSpeed is in
            // degrees per second.
            transform.Rotate(Vector3.down, turningSpeed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.D)) {
            transform.Rotate(Vector3.up, turningSpeed * Time.deltaTime);
        }
        // On a fresh W press, if either clip has no weight, both restart at time 0 so they start
        // in step.
        if (Input.GetKeyDown(KeyCode.W)) {
            if (GetComponent<Animation>()["Walk"].weight == 0 || GetComponent<Animation>()["Run"].weight == 0) {
                GetComponent<Animation>()["Walk"].normalizedTime = 0;
                GetComponent<Animation>()["Run"].normalizedTime = 0;
            }
        }

        if (Input.GetKey(KeyCode.W)) {
            walkrun = 1;
        }
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) {
            run = 1;
        }

        // W with Shift blends Run to 1 and Walk to 0. W alone gives Walk 1. Without W both fall to
        // 0 over 0.5 s, leaving Idle. Shift alone does nothing.
        GetComponent<Animation>().Blend("Run", walkrun * run, 0.5f);
        GetComponent<Animation>().Blend("Walk", walkrun * (1 - run), 0.5f);
        // Keeps Walk and Run at the same normalized time so their cross-fade stays in phase.
        GetComponent<Animation>().SyncLayer(1);
    }
    void LateUpdate()
    {
        // Runs in LateUpdate, after this frame's animation has been sampled, so the delta reflects
        // the current pose.
        computer.ComputeRootMotion();

        // We leave it up to the user to call SimpleMove
        // on the CharacterController, and pass the
        // deltaPosition transformed from the local space
        // to the world space, and also reverse the effect
        // of Time.deltaTime, as SimpleMove applies it
        // on its own.
        //
        // Controllers other than CharacterController will
        // likely work in a similar way, but some of
        // those controllers may already apply a deltaTime.
        character.SimpleMove(transform.TransformDirection(computer.deltaPosition) / Time.deltaTime);
    }
}
