/*
 * Drives this object's rotation from the device gyroscope. AttachGyro takes a calibration from the
 * current gyro attitude and a camera base from the object's current heading, then combines the
 * fixed base orientation and the calibration into a reference rotation. Each Update applies that
 * reference to the live attitude, converts its handedness, rotates it by the camera base and eases
 * toward the result. refreshCompass clears the stored rotations and repeats the attach sequence,
 * and the debug overlay exposes the same steps as buttons.
 */
using UnityEngine;

public class MyCompass: MonoBehaviour {
    /// <summary>
    /// This is the Slerp factor per frame: each Update closes 20% of the remaining angle, so a 10
    /// degree jump leaves 8 degrees after one frame and about 3.3 degrees after five.
    /// </summary>
    const float lowPassFilterFactor = 0.2f;
    private readonly Quaternion baseIdentity = Quaternion.Euler(90, 0, 0);
    private readonly Quaternion landscapeRight = Quaternion.Euler(0, 0, 90);
    private readonly Quaternion landscapeLeft = Quaternion.Euler(0, 0, -90);
    private readonly Quaternion upsideDown = Quaternion.Euler(0, 0, 180);
	
    private Quaternion cameraBase = Quaternion.identity;
    private Quaternion calibration = Quaternion.identity;
    private Quaternion baseOrientation = Quaternion.Euler(90, 0, 0);
    private Quaternion baseOrientationRotationFix = Quaternion.identity;

    private Quaternion referanceRotation = Quaternion.identity;
	
    bool debug = false;
    bool gyroEnabled = true;
	
    protected void Start()
	{
        AttachGyro();
    }
	
	
	
	
	public void refreshCompass() 
	{
        gyroEnabled = false;
		
        cameraBase = Quaternion.identity;
        calibration = Quaternion.identity;
        baseOrientationRotationFix =  Quaternion.identity;

        referanceRotation = Quaternion.identity;
		AttachGyro();		
    }
	protected void Update() {
        if (!gyroEnabled)
            return;

        this.transform.rotation = Quaternion.Slerp(transform.rotation, cameraBase * (ConvertRotation(referanceRotation * Input.gyro.attitude) * GetRotFix()), lowPassFilterFactor);
			
        // Clamping to the range 0..0 sets the x and y Euler angles to zero, so only the roll about
        // z survives from the smoothed rotation.
        this.transform.localEulerAngles = new Vector3(Mathf.Clamp(transform.localEulerAngles.x, 0, 0),
                                                      Mathf.Clamp(transform.localEulerAngles.y, 0, 0),
                                                      transform.localEulerAngles.z);
    }
	protected void OnGUI() {
        if (!debug)
            return;

        GUILayout.Label("Orientation: " + Screen.orientation);
        GUILayout.Label("Calibration: " + calibration);
        GUILayout.Label("Camera base: " + cameraBase);
        GUILayout.Label("input.gyro.attitude: " + Input.gyro.attitude);
        GUILayout.Label("transform.rotation: " + transform.rotation);
        if (GUILayout.Button("On/off gyro: " + (Input.gyro.enabled), GUILayout.Height(100))) {
            Input.gyro.enabled = !Input.gyro.enabled;
        }
        if (GUILayout.Button("On/off gyro controller: " + (gyroEnabled), GUILayout.Height(100))) {
            if (gyroEnabled)
                DetachGyro();
            else
                AttachGyro();
        }
        if (GUILayout.Button("Update gyro calibration (Horizontal only)", GUILayout.Height(80))) {
            UpdateCalibration(true);
        }
        if (GUILayout.Button("Update camera base rotation (Horizontal only)", GUILayout.Height(80))) {
            UpdateCameraBaseRotation(true);
        }
        if (GUILayout.Button("Reset base orientation", GUILayout.Height(80))) {
            ResetBaseOrientation();
        }
        if (GUILayout.Button("Reset camera rotation", GUILayout.Height(80))) {
            transform.rotation = Quaternion.identity;
        }
		if (GUILayout.Button("Refresh", GUILayout.Height(80))) {
			refreshCompass();	
        }
    }
	
	private void AttachGyro() {
        gyroEnabled = true;
        // The order matters: UpdateCalibration reads baseOrientationRotationFix, so the base
        // orientation is reset first, and the reference rotation is computed last from the fresh
        // base orientation and calibration.
        ResetBaseOrientation();
        UpdateCalibration(true);
        UpdateCameraBaseRotation(true);
        RecalculateReferenceRotation();

    }
	 private void DetachGyro() {
        gyroEnabled = false;
    }
    private void UpdateCalibration(bool onlyHorizontal) {
        if (onlyHorizontal) {
            // The horizontal variant projects the vector that the attitude maps -forward to onto
            // the x-y plane; if that projection is zero, because the mapped vector lies along z,
            // the calibration falls back to identity.
            var fromTo = Input.gyro.attitude * -Vector3.forward;
            fromTo.z = 0;
            if (fromTo == Vector3.zero) {
                calibration = Quaternion.identity;
            } else {
                calibration = Quaternion.FromToRotation(baseOrientationRotationFix * Vector3.up, fromTo);
            }
        } else {
            calibration = Input.gyro.attitude;
        }
    }
    private void UpdateCameraBaseRotation(bool onlyHorizontal) {
        if (onlyHorizontal) {
            // The camera's heading is flattened onto the ground plane and expressed as a rotation
            // from world forward; looking straight up or down gives a zero vector and an identity
            // base.
            var fromTo = transform.forward;
            fromTo.y = 0;
            if (fromTo == Vector3.zero) {
                cameraBase = Quaternion.identity;
            } else {
                cameraBase = Quaternion.FromToRotation(Vector3.forward, fromTo);
            }
        } else {
            cameraBase = transform.rotation;
        }
    }
	private static Quaternion ConvertRotation(Quaternion q) {
        // Negating z and w changes the handedness of the gyroscope quaternion so that it matches
        // Unity's axes.
        return new Quaternion(q.x, q.y, -q.z, -q.w);
    }
    private Quaternion GetRotFix() {
        return Quaternion.identity;
    }
    private void ResetBaseOrientation() {
        baseOrientationRotationFix = GetRotFix();
        baseOrientation = baseOrientationRotationFix * baseIdentity;
    }
	
	private void RecalculateReferenceRotation() {
        // Inverting the base orientation and the calibration cancels the pose held at attach time,
        // so Update starts from the camera base rather than from the raw attitude.
        referanceRotation = Quaternion.Inverse(baseOrientation)*Quaternion.Inverse(calibration);
    }
}
