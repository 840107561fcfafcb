/*
 * Checks LogicScheduler by itself: scheduled actions run once each, in order of due time, as Tick
 * advances.
 */
using Xunit;

public class SchedulerTests
{
    [Fact]
    public void ActionsRunOnceByDueTimeIncludingOnesScheduledInsideAnAction()
    {
        LogicScheduler scheduler = new LogicScheduler();
        string ran = "";
        scheduler.Schedule(() =>
        {
            ran += "early ";
            scheduler.Schedule(() => ran += "inner ", 0);
        }, 0.1f);
        scheduler.Schedule(() => ran += "late ", 0.5f);
        scheduler.Schedule(() => ran += "soon ", 0.15f);
        scheduler.Tick(0.2f);
        // An action scheduled with no delay inside another runs within the same Tick, after the
        // already due "soon".
        Assert.Equal("early soon inner ", ran);
        scheduler.Tick(0.4f);
        scheduler.Tick(1);
        Assert.Equal("early soon inner late ", ran);
    }
}
