/*
 * Base for states. Each hook receives the owner as an argument, so one static instance can serve
 * every owner. Name returns the runtime class name.
 */
using JetBrains.Annotations;

public abstract class State<Owner>
{
    public string Name
    {
        get { return GetType().Name; }
    }
    public virtual void OnEnter([NotNull] Owner owner)
    {
    }
    public virtual void OnExit([NotNull] Owner owner)
    {
    }
    public virtual void OnUpdate([NotNull] Owner owner)
    {
    }
    public virtual void OnFixedUpdate([NotNull] Owner owner)
    {
    }
    public virtual void OnLateUpdate([NotNull] Owner owner)
    {
    }
}
