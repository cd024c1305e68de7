/*
 * Generic state machine for an owner of type T. It holds a current, a previous and a global
 * IStateAction, sets each one's Target to the owner before Enter, and runs current then global
 * Execute from SMUpdate. ChangeState exits the old state, keeps it as previous and enters the new
 * one; only one change is accepted between SMUpdate calls.
 */
using UnityEngine;

public sealed class StateMachine<T> {
    /// <summary>
    /// 持有FSM对象的游戏对象
    /// </summary>
    private T m_pOwner;
    /// <summary>
    /// FSM当前状态所执行的状态对象
    /// </summary>
    private IStateAction<T> currentState;
    /// <summary>
    /// 维持状态对象
    /// </summary>
    private IStateAction<T> previousState;
    /// <summary>
    /// 永远执行状态对象
    /// </summary>
    private IStateAction<T> globalState;
    /// <summary>
    /// 状态对象更改期间
    /// </summary>
    private bool isChanged;
    public StateMachine(T owner) {
        m_pOwner = owner;
        currentState = null;
        previousState = null;
        globalState = null;
    }
    public IStateAction<T> CurrentState {
        get {
            return currentState;
        }
        private set {
            currentState = value;
        }
    }
    public IStateAction<T> PreviousState {
        get {
            return previousState;
        }
        private set {
            previousState = value;
        }
    }
    public IStateAction<T> GlobalState {
        get {
            return globalState;
        }
        private set {
            globalState = value;
        }
    }
    /// <summary>
    /// 初始化当前状态
    /// </summary>
    /// <param name="state"></param>
    public void SetCurrentState(IStateAction<T> state) {
        // Unlike ChangeState, this runs no Exit on a state already set and leaves previousState
        // untouched; state must not be null.
        currentState = state;
        currentState.Target = m_pOwner;
        currentState.Enter();
    }
    /// <summary>
    /// 初始化永远执行状态
    /// </summary>
    /// <param name="state"></param>
    public void SetGlobalState(IStateAction<T> state) {
        // Like SetCurrentState, this assigns Target before Enter.
        globalState = state;
        globalState.Target = m_pOwner;
        globalState.Enter();
    }
    /// <summary>
    /// FSM调用处
    /// </summary>
    public void SMUpdate() {
        if (currentState != null) {
            currentState.Execute();
        }
        if (globalState != null) {
            globalState.Execute();
        }
        // Clearing the flag at the end of each update reopens ChangeState, so at most one change
        // takes effect per cycle.
        if (isChanged) {
            isChanged = false;
        }
    }
    /// <summary>
    /// 更改当前的状态
    /// </summary>
    /// <param name="state"></param>
    public void ChangeState(IStateAction<T> newState) {

        if (newState == null) {
            DebugUtil.Error("newState is null", true);
            return;
        }
        // A second request before the next SMUpdate is dropped without notice, so the first change
        // wins.
        if (isChanged) {
            return;
        }
        isChanged = true;
        //在FSM环境下执行状态Exit方法时存储之前的状态对象,维持状态
        previousState = currentState;
        //首先移除当前对象
        currentState.Exit();
        //更改状态为新状态
        currentState = newState;
        //设置新状态的持有对象
        currentState.Target = m_pOwner;
        //执行新状态的Enter
        currentState.Enter();
    }
    /// <summary>
    /// 更改状态为维持状态
    /// </summary>
    public void RevertToPreviousState() {
        // Before any change previousState is null, so this logs an error and keeps the current
        // state.
        ChangeState(previousState);
    }
    public bool IsCurrentState(IStateAction<T> state) {
        // Compares only runtime types, so another instance of the same state class counts as
        // current; a null state or an unset current state throws.
        return state.GetType().Equals(currentState.GetType());
    }
}
