using System;
using System.Linq;

/// <summary>
/// This is the superclass for all signals.
/// </summary>
public abstract class BaseSignal {
    /// <summary>
    /// Assign a method that Signals should call when instanced.
    /// </summary>
    public static Action<BaseSignal> DebugInstanceCreated;

    /// <summary>
    /// Assign a method that Signals should call whenever a callback is added. This will always be called before the
    /// callback is added.
    /// </summary>
    public static Action<BaseSignal, Delegate> DebugPreAdd;

    /// <summary>
    /// Assign a method that Signals should call before dispatching. This will not be called after all callbacks have
    /// been invoked.
    /// </summary>
    public static Action<BaseSignal> DebugPreDispatch;

    /// <summary>
    /// These can be used internally and are useful for debugging purposes.
    /// </summary>
    /// <returns>
    /// A list of all delegates subscribed to the signal.
    /// </returns>
    public abstract Delegate[] GetInvocationList();

    /// <summary>
    /// Removes a callback if the instance is known to exist. When the instance does not exist, an exception would be
    /// thrown.
    /// </summary>
    /// <param name="callback">The method to remove.</param>
    public abstract void RemoveDelegate(Delegate callback);

    /// <summary>
    /// Creates a new instance of BaseSignal.
    /// </summary>
    public BaseSignal() {
        // Fires from the base constructor, after the derived field initializers have run, so the
        // hook already sees the signal's placeholder callback list.
        DebugInstanceCreated?.Invoke(this);
    }

    /// <summary>
    /// Checks if this instance contains a certain delegate.
    /// </summary>
    /// <param name="callback">The function to search for.</param>
    /// <returns>
    /// Whether the delegate exists in the callback-lists.
    /// </returns>
    public virtual bool Contains(Delegate callback) {
        // Compares by delegate equality, so a new delegate over the same method and target counts
        // as present; the placeholder empty delegate is always in the list.
        return GetInvocationList().Contains(callback);
    }

    /// <summary>
    /// Invokes the debugging methods preliminarily.
    /// </summary>
    /// <param name="callback">The callback to add.</param>
    protected virtual void OnPreAdd(Delegate callback) {
        DebugPreAdd?.Invoke(this, callback);
    }

    /// <summary>
    /// Invokes the debugging methods preliminarily.
    /// </summary>
    protected virtual void OnPreDispatched() {
        DebugPreDispatch?.Invoke(this);
    }

    /// <summary>
    /// Validates the callback list.
    /// </summary>
    /// <param name="failedDelegate">The callback to call if a delegate failed on validation.</param>
    public void Validate(Action<Delegate> failedDelegate) {
        // Works on a snapshot array, so the failure callback may remove delegates without
        // disturbing the loop.
        Delegate[] delegates = GetInvocationList();
        for (int i = 0, length = delegates.Length; i < length; ++i) {
            Delegate del = delegates[i];
            // The second test catches targets that override Equals to report equality with null
            // once their object is destroyed; a plain object never does, so static methods and
            // live targets pass.
            if (del.Target != null && del.Target.Equals(null)) {
                failedDelegate(del);
            }
        }
    }
}
