/*
 * Turns this transform from mouse drags in the Windows editor or, on other platforms, from the
 * leftmost touch. Input that hits ignoreCamera's layer is skipped. Each frame's pointer delta
 * builds up into rotationX (yaw) and rotationY (pitch). These angles are applied relative to the
 * look-at target's direction or to originalRotation, and the transform is slerped toward the
 * result. When PlayerPropsManager.continueLerpView is set, user input is ignored and the transform
 * turns toward the target at a fixed rate. Meanwhile the angles are written back from the
 * remaining offset, so that user control later picks up from the same orientation. The crosshair
 * manager is told when movement starts and stops. The parent must carry a PlayerPropsManager, and
 * lookAtTarget must be assigned, because Update reads both unconditionally.
 */
using UnityEngine;
using System.Collections;

public class SmoothMouseLook : MonoBehaviour
{
    public bool useLookAtTarget = false;
    public Camera ignoreCamera;
    public Transform lookAtTarget;

    public float sensitivity = 4f;
    [HideInInspector]
    public float sensitivityAmt = 4f;
    /// <summary>
    /// Set by OnUpdateSensitivity to a value between minUserSensitivity and maxUserSensitivity.
    /// </summary>
    public float userSensitivity = 1f;
    public float maxUserSensitivity = 1f;
    public float minUserSensitivity = 0.3f;

    /// <summary>
    /// Yaw limits, applied only in look-at mode.
    /// </summary>
    public float minimumX = -60f;
    public float maximumX = 60f;
    /// <summary>
    /// Pitch limits measured from the horizontal. In look-at mode they are shifted by the target's
    /// own pitch.
    /// </summary>
    private float minimumY = -75f;
    private float maximumY = 75f;

    public float smoothSpeed = 0.35f;
    public float mobileTouchFixRate = 0.1f;

    private float rotationX = 0f;
    [HideInInspector]
    public float rotationY = 0f;

    private Quaternion originalRotation;
    private Transform myTransform;
    private Quaternion lastLookAtRatition;
    private PlayerPropsManager mPlayerPropsManager;

    private bool isMovoing = false;

    public bool isInTutorials = false;

    private float debugX = 0f;
    private float debugY = 0f;

    void Start()
    {
        mPlayerPropsManager = this.gameObject.transform.parent.gameObject.GetComponent<PlayerPropsManager>();

        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }
        myTransform = transform;
        originalRotation = myTransform.localRotation;
        // Replaces the stored rotation with a pure yaw taken from the main camera, so free-look
        // mode starts level. Camera.main must exist.
        originalRotation.eulerAngles = new Vector3(0f, Camera.main.transform.eulerAngles.y, 0f);
        Debug.Log("originalRotation:" + originalRotation.eulerAngles.y);

        sensitivityAmt = sensitivity;

        OnUpdateSensitivity();
    }

    public void resetRotation()
    {
        // The direction has its y set to zero, so rot has no pitch and ax works out to 0. The
        // pitch clamp then reduces to minimumY..maximumY.
        Quaternion rot = Quaternion.LookRotation(new Vector3(lookAtTarget.position.x - this.transform.position.x, 0f, lookAtTarget.position.z - this.transform.position.z));
        float ax = 360f - rot.eulerAngles.x;
        if (ax > 180f)
        {
            ax -= 360f;
        }
        rotationY = ClampAngle(rotationY, minimumY - ax, maximumY - ax);
        Quaternion XQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
        Quaternion YQuaternion = Quaternion.AngleAxis(rotationY, -Vector3.right);
        myTransform.rotation = XQuaternion * rot * YQuaternion;
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        // The remainder lies strictly inside ±360, and the checks below fold it into -180..180.
        // For example, 270 becomes -90 and -200 becomes 160; only then are the limits applied.
        angle = angle % 360;
        if ((angle >= -360F) && (angle <= 360F))
        {
            if (angle < -180F)
            {
                angle += 360F;
            }
            if (angle > 180F)
            {
                angle -= 360F;
            }
        }
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// Remembers the finger and the last position, so the next frame can compute a per-frame delta.
    /// </summary>
    private class FPSTouch
    {
        public Touch touch;
        public Vector2 position;
    }

    private FPSTouch currentFPSTouch;

    void Update()
    {
        // The early return while paused also leaves currentFPSTouch untouched.
        if (Time.timeScale < 0.01f)
        {
            return;
        }

        if (mPlayerPropsManager.snipUIManager.storyController.isOver)
        {
            return;
        }

        float deltaX = 0f;
        float deltaY = 0f;
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            bool b = true;
            if (ignoreCamera != null)
            {
                if (Input.GetMouseButton(0))
                {
                    Ray ray = ignoreCamera.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 1000f, 1 << ignoreCamera.gameObject.layer))
                    {
                        b = false;
                    }
                }
            }

            if (b && Input.GetMouseButton(0))
            {
                Vector2 touchPoint = (Vector2)Input.mousePosition;
                float timeScale = 1f;
                // In the editor the rate is fixed at 0.2, so the delta is 0.1 per pixel. A
                // 50-pixel drag gives 5, which becomes 20 degrees at sensitivityAmt 4 and
                // userSensitivity 1.
                mobileTouchFixRate = 0.2f;
                debugX = touchPoint.x;
                debugY = touchPoint.y;
                // On the first frame of a press the reference is set to the current point, so that
                // frame's delta is zero.
                if (currentFPSTouch == null)
                {
                    currentFPSTouch = new FPSTouch();
                    currentFPSTouch.position = Input.mousePosition;
                }

                Vector2 deltaData = touchPoint - currentFPSTouch.position;
                currentFPSTouch.position = touchPoint;
                deltaX = (deltaData.x * mobileTouchFixRate * timeScale) * 0.5f;
                deltaY = (deltaData.y * mobileTouchFixRate * timeScale) * 0.5f;
            }
            else
            {
                currentFPSTouch = null;
            }
        }
        else
        {
            // Removals go to this copy, so the loop below can iterate Input.touches unchanged.
            ArrayList touches = new ArrayList(Input.touches);
            if (ignoreCamera != null)
            {
                foreach (Touch touch in Input.touches)
                {
                    Ray ray = ignoreCamera.ScreenPointToRay(touch.position);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 1000f, 1 << ignoreCamera.gameObject.layer))
                    {
                        touches.Remove(touch);
                    }
                }
            }
            if (touches.Count > 0)
            {

                Touch currentTouch = (Touch)touches[0];
                // Picks the touch with the smallest screen x, which is the leftmost finger.
                foreach (Touch touch in touches)
                {
                    if (currentTouch.position.x > touch.position.x)
                    {
                        currentTouch = touch;
                    }
                }

                float rateX;
                // Speed tiers: an absolute delta under 3 gives 0.1, under 6 gives 0.12, and
                // anything larger gives 0.15.
                if (Mathf.Abs(currentTouch.deltaPosition.x) < 2f)
                {
                    rateX = 0.1f;
                }
                else if (Mathf.Abs(currentTouch.deltaPosition.x) < 3f)
                {
                    rateX = 0.1f;
                }
                else if (Mathf.Abs(currentTouch.deltaPosition.x) < 6f)
                {
                    rateX = 0.12f;
                }
                else
                {
                    rateX = 0.15f;
                }

                float rateY;
                if (Mathf.Abs(currentTouch.deltaPosition.y) < 2f)
                {
                    rateY = 0.1f;
                }
                else if (Mathf.Abs(currentTouch.deltaPosition.y) < 3f)
                {
                    rateY = 0.1f;
                }
                else if (Mathf.Abs(currentTouch.deltaPosition.y) < 6f)
                {
                    rateY = 0.12f;
                }
                else
                {
                    rateY = 0.15f;
                }

                // The faster axis sets the rate. A deltaPosition of (4, 1) gives 0.12 and 0.1, so
                // 0.12 is used.
                mobileTouchFixRate = rateX > rateY ? rateX : rateY;

                float timeScale = 1f;

                debugX = currentTouch.position.x;
                debugY = currentTouch.position.y;
                // A new or different finger resets the reference point, so switching fingers does
                // not cause a jump.
                if (currentFPSTouch == null ||
                currentFPSTouch.touch.fingerId != currentTouch.fingerId
                )
                {
                    currentFPSTouch = new FPSTouch();
                    currentFPSTouch.touch = currentTouch;
                    currentFPSTouch.position = currentTouch.position;
                }
                Vector2 deltaData = currentTouch.position - currentFPSTouch.position;
                currentFPSTouch.position = currentTouch.position;
                deltaX = (deltaData.x * mobileTouchFixRate * timeScale) * 0.5f;
                deltaY = (deltaData.y * mobileTouchFixRate * timeScale) * 0.5f;
            }
            else
            {
                currentFPSTouch = null;
            }

        }

        if (isInTutorials)
        {
            // Zeroing the deltas stops user turning, but the smoothing and target-follow code
            // below still runs.
            deltaX = deltaY = 0f;
        }

        if (Time.timeSinceLevelLoad > 0f && Time.timeScale > 0)
        {
            if (useLookAtTarget)
            {
                Quaternion lookAtR = Quaternion.LookRotation(new Vector3(lookAtTarget.position.x - this.transform.position.x, lookAtTarget.position.y - this.transform.position.y, lookAtTarget.position.z - this.transform.position.z));

                if (mPlayerPropsManager.continueLerpView)
                {
                    // The step size in degrees is smoothSpeed × smoothDeltaTime × 2000. At 0.35
                    // and 60 fps this is about 11.7 degrees per frame.
                    Quaternion tr = Quaternion.RotateTowards(myTransform.rotation, lookAtR, (smoothSpeed * Time.smoothDeltaTime * 2000));
                    // This is the rotation from the target's forward direction to the new forward
                    // direction. Its Euler angles become the user offset, so manual control later
                    // resumes from the current view.
                    Quaternion fromToRotation = Quaternion.FromToRotation(lookAtR * Vector3.forward, tr * Vector3.forward);



                    // These Euler angles lie in 0..360. ClampAngle folds them back to ±180 on the
                    // next manual frame.
                    rotationX = fromToRotation.eulerAngles.y;
                    rotationY = fromToRotation.eulerAngles.x;

                    float a = Quaternion.Angle(lookAtR, tr);

                    // The view is only released once it is within 0.01 degrees of the target and
                    // user behaviour is not locked.
                    if (a < 0.01f && !mPlayerPropsManager.lockUserBehaviour)
                    {
                        mPlayerPropsManager.continueLerpView = false;
                        Debug.Log("Unlock ");
                    }


                    myTransform.rotation = tr;
                }
                else
                {
                    rotationX += deltaX * sensitivityAmt * Time.timeScale * userSensitivity;
                    rotationY += deltaY * sensitivityAmt * Time.timeScale * userSensitivity;

                    rotationX = ClampAngle(rotationX, minimumX, maximumX);
                    rotationY = ClampAngle(rotationY, minimumY, maximumY);

                    // ax is the target's pitch above the horizontal. Looking up 10 degrees gives
                    // eulerAngles.x = 350, so ax = 10.
                    float ax = 360f - lookAtR.eulerAngles.x;
                    if (ax > 180f)
                    {
                        ax -= 360f;
                    }

                    // With ax = 10 this clamps rotationY to -85..65. Target pitch plus offset then
                    // stays within ±75 degrees of the horizontal.
                    rotationY = ClampAngle(rotationY, minimumY - ax, maximumY - ax);


                    Quaternion XQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
                    Quaternion YQuaternion = Quaternion.AngleAxis(rotationY, -Vector3.right);

                    // The slerp factor is about smoothSpeed per frame at 60 fps. Dividing by
                    // timeScale is possible because the checks above keep it at 0.01 or more.
                    myTransform.rotation = Quaternion.Slerp(myTransform.rotation, XQuaternion * lookAtR * YQuaternion, smoothSpeed * Time.smoothDeltaTime * 60 / Time.timeScale);
                }
            }
            else
            {
                rotationX += deltaX * sensitivityAmt * Time.timeScale * userSensitivity;
                rotationY += deltaY * sensitivityAmt * Time.timeScale * userSensitivity;

                // ClampAngle has already folded yaw into ±180, so these bounds never bind and
                // free-look yaw can turn without limit.
                rotationX = ClampAngle(rotationX, -360F, 360F);
                rotationY = ClampAngle(rotationY, minimumY, maximumY);

                Quaternion XQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
                Quaternion YQuaternion = Quaternion.AngleAxis(rotationY, -Vector3.right);

                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, XQuaternion * originalRotation * YQuaternion, smoothSpeed * Time.smoothDeltaTime * 60 / Time.timeScale);
            }
        }

        // Only the moments when movement starts or stops are reported. StartMove receives the
        // summed delta magnitude times 10.
        if (Mathf.Abs(deltaX) + Mathf.Abs(deltaY) > 0.0003f)
        {
            if (!isMovoing && mPlayerPropsManager.snipUIManager.crossHairManager.gameObject.activeSelf)
            {
                mPlayerPropsManager.snipUIManager.crossHairManager.StartMove((Mathf.Abs(deltaX) + Mathf.Abs(deltaY)) * 10f);
            }
            isMovoing = true;
        }
        else
        {
            if (isMovoing && mPlayerPropsManager.snipUIManager.crossHairManager.gameObject.activeSelf)
            {
                mPlayerPropsManager.snipUIManager.crossHairManager.EndMove();
            }
            isMovoing = false;
        }

        // Draws a debug line to the target. This line needs lookAtTarget even in free-look mode.
        Debug.DrawLine(this.transform.position, lookAtTarget.transform.position);
    }

    public void OnUpdateSensitivity()
    {
        float s = (float)(GameSetting.GetInstance().playerConfiguration.sensitivity);
        // Squaring the setting bends the curve. For example, 0.5 becomes 0.25, which gives 0.3 +
        // 0.7 × 0.25 = 0.475.
        userSensitivity = Mathf.Lerp(minUserSensitivity, maxUserSensitivity, s * s);
    }

    public void setIsTutorialsTrue()
    {
        isInTutorials = true;
        // Frees and shows the cursor while tutorial input is suppressed.
        Screen.showCursor = true;
        Screen.lockCursor = false;
    }

    public void setIsTutorialsFalse()
    {
        isInTutorials = false;

    }
}
