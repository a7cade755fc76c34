/*
 * Places this camera at an offset from CameraFocus, copies the focus's rotation and parents the
 * camera to it so it follows. ResetCamera repeats this setup, and Detach unparents the camera so
 * it stays where it is.
 */
using UnityEngine;

public class VisualCamera : MonoBehaviour
{
    public static VisualCamera Current;
    public Transform CameraFocus;
    public float zOffset;
    public float height;
    public float xOffset;
    public float RotationSpeed;

    Transform target;
    Transform _maincamera;
    float mouseY;

    void Awake()
    {
        Current = this;
        target = CameraFocus;
    }

    void Start()
    {
        if (target == null)
            Debug.LogWarning("Non abbiamo un bersaglio");

        _maincamera = transform;

        _maincamera.rotation = target.rotation;
        // The offsets use world axes. For example, with xOffset 0, height 2 and zOffset 3, a focus
        // at (0,0,0) puts the camera at (0, 2, -2.2), with the extra 0.8 moving it forward.
        _maincamera.position = new Vector3(target.position.x + xOffset, target.position.y + height, target.position.z -zOffset + .8F);
        _maincamera.parent = target;
    }

    public void ResetCamera()
    {
        // Calling Start again snaps the camera back and re-parents it after a Detach.
        Start();
    }

    public void Detach()
    {
        _maincamera.parent = null;
    }

    void LateUpdate()
    {
       
    }

}
