// Stand-in for the web time server that the game asks, which is not reachable here: like a web
// request, it answers on a later frame, from this machine's UTC clock as
// "year/month/day/hour/minute/second", with no zero padding.
using System;
using UnityEngine;

public class WebRequestMonitor
{
    public void GetGMTUniversalTime(Action fail, Action<string> done)
    {
        new GameObject("GMTRequest").AddComponent<GMTRequest>().done = done;
    }
}

public class GMTRequest : MonoBehaviour
{
    public Action<string> done;

    void Update()
    {
        GameObject.roots.Remove(gameObject);
        DateTime now = DateTime.UtcNow;
        done(now.Year + "/" + now.Month + "/" + now.Day + "/" + now.Hour + "/" + now.Minute + "/" + now.Second);
    }
}
