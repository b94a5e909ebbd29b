using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a routine as a coroutine on the task runner, which is kept across scenes. Local tasks are
/// stopped on every scene change; global ones keep running.
/// </summary>
public class Task
{
    public enum Type
    {
        Local,
        Global
    }

    internal readonly Type TaskType_;
    private IEnumerator Routine_;
    private Coroutine Coroutine_;

    /// <summary>
    /// True until the routine ends or Stop is called.
    /// </summary>
    public bool Running { get; private set; }

    public Task(IEnumerator routine, Type type = Type.Local, bool autoStart = true)
    {
        Routine_ = routine;
        TaskType_ = type;
        if (autoStart)
        {
            Start();
        }
    }

    private void Start()
    {
        Running = true;
        TaskManager.Add(this);
        Coroutine_ = TaskManager.Runner.StartCoroutine(Wrapper());
    }

    public void Stop()
    {
        Running = false;
        TaskManager.Runner.StopCoroutine(Coroutine_);
    }

    private IEnumerator Wrapper()
    {
        yield return Routine_;
        Running = false;
    }
}

/// <summary>
/// Keeps the runner object and the started tasks.
/// </summary>
public static class TaskManager
{
    private static readonly List<Task> Tasks_ = new List<Task>();
    private static TaskRunner Runner_;

    internal static MonoBehaviour Runner
    {
        get
        {
            if (Runner_ == null)
            {
                GameObject go = new GameObject("TaskRunner");
                Object.DontDestroyOnLoad(go);
                Runner_ = go.AddComponent<TaskRunner>();
            }
            return Runner_;
        }
    }

    internal static void Add(Task task)
    {
        Tasks_.RemoveAll(t => !t.Running);
        Tasks_.Add(task);
    }

    public static void StopAllLocalTasks()
    {
        foreach (Task task in Tasks_.ToArray())
        {
            if (task.Running && task.TaskType_ == Task.Type.Local)
            {
                task.Stop();
            }
        }
    }

    private class TaskRunner : MonoBehaviour
    {
    }
}
