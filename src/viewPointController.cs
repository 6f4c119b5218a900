/*
 * Runs a scripted camera-look event. When the event starts, it locks player input and tweens the
 * LookAtTarget object from the point the main camera faces to the end of this object's iTweenPath.
 * The tween takes endTime − startTime and ignores time scale. When it completes, the event is
 * marked done and OnEventDone is raised; OnEventEnd unlocks input again. Setting debug fires the
 * event once from Update.
 */
using caulk.networking;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ViewPointController : SZEvent
{
    [HideInInspector]
    public Transform target;
    PlayerPropsManager mPlayerPropsManager;
    public bool debug;
    // Use this for initialization
    void Start()
    {
        base.Start();
        // The player's props manager and, if not already assigned, the look target are found by
        // scene object name, once.
        mPlayerPropsManager = GameObject.Find("!!!FPS Player Main").GetComponent<PlayerPropsManager>();
        if (target == null)
        {
            target = GameObject.Find("LookAtTarget").transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (debug)
        {
            OnEventStart();
            debug = false;
        }
    }


    protected override void OnEventStart()
    {
        base.OnEventStart();

        if (mPlayerPropsManager != null)
        {
            mPlayerPropsManager.lockUserBehaviour = true;
            mPlayerPropsManager.continueLerpView = true;
        }

        iTweenPath pathObj = GetComponent<iTweenPath>();
        Debug.Log("ViewPointController OnEventStart:" + (pathObj != null ? pathObj.pathName : null));

        // With no iTweenPath or a non-positive duration, no tween starts, so OnTweenEnd is not
        // triggered here.
        float timeSpan = endTime - startTime;

        if (pathObj != null && timeSpan > 0)
        {
            Vector3[] paths = iTweenPath.GetPath(pathObj.pathName);
            Debug.Log("CheckPath:" + paths[paths.Length - 1]);
            // Only the path's last point is used afterwards, as the destination.
            paths[0] = target.gameObject.transform.position;

            Vector3 srcPosition = paths[paths.Length - 1];

            // The target first jumps to the point straight ahead of the screen centre, at its
            // current distance from the destination. This way the move starts where the camera is
            // already looking.
            Vector3 testPosition = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0)).GetPoint(Vector3.Distance(srcPosition, target.position));

            target.position = testPosition;


            // A linear move that ignores time scale, so it also runs while the game is paused. On
            // completion it calls OnTweenEnd on this object.
            iTween.MoveTo(target.gameObject, iTween.Hash("position", srcPosition, "time", timeSpan, "ignoretimescale", true, "easetype", iTween.EaseType.linear, "oncomplete", "OnTweenEnd", "oncompletetarget", this.gameObject));

        }
    }

    public void OnTweenEnd()
    {
        Debug.Log("ViewPointController OnTweenEnd");
        isDone = true;
        if (OnEventDone != null)
        {
            OnEventDone(this);
        }
    }



    /// <summary>
    /// Ends the event and releases input after a 0.2-second WaitForSeconds delay.
    /// </summary>
    IEnumerator endViewPoint()
    {

        {
            yield return new WaitForSeconds(0.2f);
            base.OnEventEnd();
            if (mPlayerPropsManager != null)
            {
                mPlayerPropsManager.lockUserBehaviour = false;
            }

        }
    }

    /// <summary>
    /// Releases the input lock set in OnEventStart.
    /// </summary>
    protected override void OnEventEnd()
    {
        base.OnEventEnd();
        if (mPlayerPropsManager != null)
        {
            mPlayerPropsManager.lockUserBehaviour = false;
        }
    }

}
