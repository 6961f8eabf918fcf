/*
 * After all Update calls each frame, moves the camera a fixed fraction of the way toward the
 * followed transform, then clamps x and y inside cameraBounds; z follows the target with no clamp.
 */
using UnityEngine;

public class ROTD_CameraController : MonoBehaviour
{
    private Transform _transform;
    private Vector3 _position;
    public Camera mainCamera;
    public Transform cameraFollow;
    public float cameraFollowSpeed;


    public Rect cameraBounds;

    private void Start()
    {
        _transform = mainCamera.transform;
    }

    private void LateUpdate()
    {
        _position = _transform.position;
        // cameraFollowSpeed is a per-frame fraction, not a speed: 0.1 closes 10% of the remaining
        // gap each frame, so the smoothing depends on frame rate.
        _position = Vector3.Lerp(_position, cameraFollow.position, cameraFollowSpeed);
        _position.x = Mathf.Max(_position.x, cameraBounds.xMin);
        _position.x = Mathf.Min(_position.x, cameraBounds.xMax);
        _position.y = Mathf.Max(_position.y, cameraBounds.yMin);
        _position.y = Mathf.Min(_position.y, cameraBounds.yMax);
        _transform.position = _position;
    }
}
