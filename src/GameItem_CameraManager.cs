using System.Collections.Generic;
using UnityEngine;
using DeepThought;

/// <summary>
/// The cameras of the level by name. Selecting one moves the kept Main Camera there and makes it
/// the camera rays are cast from.
/// </summary>
public class GameItem_CameraManager : GameItem {

    private const string MAIN_CAMERA = "Main Camera";
    private const float TRANSITION_TIME = 1f;

    private static Camera selectedCamera;
    private Dictionary<string, Camera> cameras = new Dictionary<string, Camera>();

    public override void init(TreeItem treeItemReference) {
        base.init(treeItemReference);
        RefreshCameraList();
    }

    /// <summary>
    /// Finds the level's cameras again, e.g. after a prefab with its own camera was added.
    /// </summary>
    public void RefreshCameraList() {
        cameras.Clear();
        foreach (Camera cam in FindObjectsOfType(typeof(Camera))) {
            cameras[cam.gameObject.name] = cam;
        }
    }

    public void Select(string cameraName) {
        Camera cam;
        if (!cameras.TryGetValue(cameraName, out cam) || cam == null) {
            Debug.LogWarning("No camera " + cameraName);
            return;
        }
        selectedCamera = cam;
        ICameraScript motion = GameObject.Find(MAIN_CAMERA).GetComponent<CameraMotion>();
        motion.TransitionTo(cam, false, TRANSITION_TIME);
    }

    /// <summary>
    /// The selected camera; the Main Camera before any selection or once the selected one is gone.
    /// </summary>
    public static Camera GetSelectedCamera() {
        if (selectedCamera == null) {
            selectedCamera = GameObject.Find(MAIN_CAMERA).GetComponent<Camera>();
        }
        return selectedCamera;
    }
}
