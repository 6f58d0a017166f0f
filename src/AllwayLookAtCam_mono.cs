using UnityEngine;

/// <summary>
/// Turns the object every frame to face the main camera's position.
/// </summary>
public class AllwayLookAtCam_mono : MonoBehaviour {

	// Update is called once per frame
	void Update () 
    {
        // Skipped in frames with no main camera, leaving the last rotation.
        if(Camera.mainCamera != null)
        {
            this.transform.LookAt(Camera.mainCamera.transform.position);
        }
	}
}
