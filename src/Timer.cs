/*
 * Records Time.realtimeSinceStartup at Start and End; GetDurTime returns End minus Start, in
 * seconds, as text.
 */
using UnityEngine;

public class Timer
{
    private float _startTime;
    private float _endTime;

    public Timer()
    {

    }

    public void Start()
    {
        _startTime = Time.realtimeSinceStartup;
    }

    public void End()
    {
        _endTime = Time.realtimeSinceStartup;
    }

    public string GetDurTime()
    {
        return (_endTime - _startTime).ToString();
    }
}
