using UnityEngine;

/// <summary>
/// Counts game time (Time.time), so a paused game stops it. A timer never started, or disabled,
/// never times out.
/// </summary>
public class Timer
{
    private float Interval_;
    private float StartTime_;
    private bool Running_;

    public void Startup(float interval)
    {
        Interval_ = interval;
        StartTime_ = Time.time;
        Running_ = true;
    }

    public void Disable()
    {
        Running_ = false;
    }

    public bool IsTimeOut()
    {
        return Running_ && Time.time - StartTime_ >= Interval_;
    }

    public bool TimeOver()
    {
        return IsTimeOut();
    }

    /// <summary>
    /// True once each interval; the next interval is counted from now.
    /// </summary>
    public bool ToNextTime()
    {
        if (!IsTimeOut())
        {
            return false;
        }
        StartTime_ = Time.time;
        return true;
    }

    public float GetRemain()
    {
        if (!Running_)
        {
            return 0;
        }
        return Mathf.Max(0, Interval_ - (Time.time - StartTime_));
    }

    /// <summary>
    /// Shortens the interval by value, keeping it at most max.
    /// </summary>
    public void DecInterval(float value, float max)
    {
        Interval_ = Mathf.Min(Interval_ - value, max);
    }
}
