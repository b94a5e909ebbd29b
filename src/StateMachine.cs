/*
 * MonoBehaviour that holds an owner and its current state. It forwards Unity's update,
 * fixed-update and late-update calls to the subclass hook first, then to the current state.
 * Per-frame state calls are skipped until SetOwner sets Owner_. Subclasses supply the default
 * state and can react to mouse-up-as-button taps.
 */
using UnityEngine;
using JetBrains.Annotations;
public abstract class StateMachine<Owner> : MonoBehaviour
{
    protected Owner Owner_;
    private State<Owner> CurrentState_;
    public State<Owner> CurrentState
    {
        get { return this.CurrentState_; }
        set { this.CurrentState_ = value; }
    }

    public void SetOwner([NotNull]Owner owner)
    {
        this.Owner_ = owner;
        SetDefaultToCurrent();
        // The default state is only entered: it was never entered before, so it gets no OnExit.
        this.CurrentState.OnEnter(Owner_);
    }

    /// <summary>
    /// OnExit runs on the old state and OnEnter on the new one before CurrentState is assigned, so
    /// OnEnter still sees the previous state.
    /// </summary>
    public void ChangeState([NotNull] State<Owner> newState)
    {        
        if(this.CurrentState != null)
        {
            CurrentState.OnExit(Owner_);
        }
        else
        {
            Debug.LogError("current state is null, fail to exit state!", gameObject);
        }
        if(newState != null)
        {
            newState.OnEnter(Owner_);
        }
        else
        {
            Debug.LogError("current state is null, fail to enter state!", gameObject);
        }
        // A null newState is logged but still stored, and the per-frame state calls are then
        // skipped.
        this.CurrentState = newState;
    }

    protected abstract State<Owner> ReturnDefaultState();

    private void SetDefaultToCurrent()
    {
        this.CurrentState = ReturnDefaultState();
    }

    private void Update()
    {
        OnUpdate();

        if (null != CurrentState && null != Owner_)
        {
            CurrentState.OnUpdate(Owner_);
        } 
    }

    private void FixedUpdate()
    {
        OnFixedUpdate();

        if (null != CurrentState && null != Owner_)
        {
            CurrentState.OnFixedUpdate(Owner_);
        }
    }

    private void LateUpdate()
    {
        OnLateUpdate();

        if (null != CurrentState && null != Owner_)
        {
            CurrentState.OnLateUpdate(Owner_);
        }
    }

    protected virtual void OnUpdate()
    {
    }

    protected virtual void OnFixedUpdate()
    {
    }

    protected virtual void OnLateUpdate()
    {
    }

    private void OnMouseUpAsButton()
    {
        MouseUpAsButton();
    }

    protected virtual void MouseUpAsButton()
    {

    }

}
