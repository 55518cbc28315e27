/*
 * Keeps this object's position and rotation matched to a source camera every frame, also in edit
 * mode, and copies that camera's aspect ratio onto this object's own Camera. The CameraTransform
 * getter finds the source lazily and caches it, and Update reads it each frame. Start fetches this
 * object's Camera, which Update then writes to.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CopyPosOfARCamera : MonoBehaviour
{
    [SerializeField]
    private Transform cameraTransform;
    private Camera targetCam, cam;

    public Transform CameraTransform
    {
        get
        {
            // Lookup order: an object tagged "ARCamera", then Camera.main, then any Camera in the
            // scene; each step runs only if the previous one found nothing.
            if (cameraTransform == null)
            {
                GameObject ARCamera = GameObject.FindGameObjectWithTag("ARCamera");
                if (ARCamera != null)
                {
                    targetCam = ARCamera.GetComponent<Camera>();
                    cameraTransform = ARCamera.transform;
                }
            }

            if (cameraTransform == null)
            {
                if (Camera.main != null)
                {
                    targetCam = Camera.main;
                    cameraTransform = Camera.main.transform;
                }
            }

            if (cameraTransform == null)
            {
                // When no camera exists, this logs an error and returns null on every access, so
                // Update skips that frame.
                Camera camera = FindObjectOfType<Camera>();
                if (camera == null)
                {
                    Debug.LogError("There is no camera on the scene!");
                    return null;
                }
                else
                {
                    targetCam = camera;
                    cameraTransform = camera.transform;
                }
            }
            return cameraTransform;
        }
    }

    private void Start()
    {
        cam = GetComponent<Camera>();
        // A transform assigned in the inspector skips the getter's lookup, so its Camera is
        // fetched here for the aspect copy.
        if (cameraTransform != null)
            targetCam = cameraTransform.GetComponent<Camera>();
    }

    void Update()
    {
        if (CameraTransform == null)
            return;

        // targetCam stays null when the source has no Camera; then only the pose is copied.
        if (targetCam != null)
            cam.aspect = targetCam.aspect;
        transform.position = CameraTransform.position;
        transform.rotation = CameraTransform.rotation;
    }
}
