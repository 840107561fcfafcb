// Stand-in for the web time server that the game asks, which is not reachable here: it answers at
// once from this machine's UTC clock as "year/month/day/hour/minute/second", with no zero padding.
using System;

public class WebRequestMonitor
{
    public void GetGMTUniversalTime(Action fail, Action<string> done)
    {
        DateTime now = DateTime.UtcNow;
        done(now.Year + "/" + now.Month + "/" + now.Day + "/" + now.Hour + "/" + now.Minute + "/" + now.Second);
    }
}
