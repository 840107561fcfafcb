using System;
using System.Collections.Generic;

/// <summary>
/// Runs actions once after a delay, on the time that GameController ticks it with.
/// </summary>
public class LogicScheduler
{
    private class Task
    {
        public float due;
        public Action action;
    }

    // In order of due time; tasks due together run in the order they were scheduled.
    private readonly List<Task> tasks = new List<Task>();
    private float now;

    public void Schedule(Action action, float delay, string key = "")
    {
        float due = now + delay;
        tasks.Insert(tasks.FindLastIndex(t => t.due <= due) + 1, new Task { due = due, action = action });
    }

    public void Tick(float deltaTime)
    {
        now += deltaTime;
        while (tasks.Count > 0 && tasks[0].due <= now)
        {
            Task task = tasks[0];
            tasks.RemoveAt(0);
            task.action();
        }
    }
}
