using System;

/// <summary>
/// A class that can redirect a callback and attaches the arguments to it.
/// </summary>
/// <typeparam name="T1">The type of the first argument.</typeparam>
/// <typeparam name="T2">The type of the second argument.</typeparam>
/// <typeparam name="T3">The type of the third argument.</typeparam>
public class Signal<T1, T2, T3> : BaseSignal {
    /// <summary>
    /// This method will be invoked on a dispatch.
    /// </summary>
    private event Action<T1, T2, T3> callbacks = delegate { };

    /// <summary>
    /// Creates a new instance of Signal.
    /// </summary>
    public Signal() {
    }

    /// <summary>
    /// Add a callback to the signal.
    /// </summary>
    /// <param name="callback">The callback to add.</param>
    public void Add(Action<T1, T2, T3> callback) {
        OnPreAdd(callback);
        // The debug hook runs before the add, so a duplicate check inside it only sees the earlier
        // entries.
        callbacks += callback;
    }

    /// <summary>
    /// Add a callback to the signal if the instance does not already exist in the callback list. 
    /// </summary>
    /// <param name="callback">The callback to add.</param>
    public void AddUnique(Action<T1, T2, T3> callback) {
        // Equality is by method and target, so a fresh lambda written at each call site is never
        // recognised as a duplicate and gets added again.
        if (!Contains(callback)) {
            OnPreAdd(callback);
            callbacks += callback;
        }
    }

    /// <summary>
    /// Removes a callback from the signal.
    /// </summary>
    /// <param name="callback">The callback to remove.</param>
    public void Remove(Action<T1, T2, T3> callback) {
        callbacks -= callback;
    }

    /// <summary>
    /// Removes a callback if the instance is known to exist. When the instance does not exist, an exception would be
    /// thrown.
    /// </summary>
    /// <param name="callback">The callback to remove.</param>
    public override void RemoveDelegate(Delegate callback) {
        // The cast needs exactly Action<T1, T2, T3>; a compatible delegate of another type throws
        // InvalidCastException.
        callbacks -= (Action<T1, T2, T3>) callback;
    }

    /// <summary>
    /// Removes all callbacks.
    /// </summary>
    public void RemoveAll() {
        // Puts back an empty delegate rather than null, so Dispatch and GetInvocationList stay
        // safe to call.
        callbacks = delegate { };
    }

    /// <summary>
    /// Dispatches the signal.
    /// </summary>
    public void Dispatch(T1 arg1, T2 arg2, T3 arg3) {
        OnPreDispatched();
        // Runs subscribers in subscription order; an exception thrown by one stops the remaining
        // subscribers from being called.
        callbacks(arg1, arg2, arg3);
    }

    /// <summary>
    /// These can be used internally and are useful for debugging purposes.
    /// </summary>
    /// <returns>
    /// A list of all delegates subscribed to the signal.
    /// </returns>
    public override Delegate[] GetInvocationList() {
        return callbacks.GetInvocationList();
    }

    /// <summary>
    /// Syntax sugar for Add().
    /// </summary>
    public static Signal<T1, T2, T3> operator +(Signal<T1, T2, T3> signal, Action<T1, T2, T3> callback) {
        signal.Add(callback);
        return signal;
    }

    /// <summary>
    /// Syntax sugar for Remove().
    /// </summary>
    public static Signal<T1, T2, T3> operator -(Signal<T1, T2, T3> signal, Action<T1, T2, T3> callback) {
        signal.Remove(callback);
        return signal;
    }
}
