using System;

/// <summary>
/// A class that can redirect a callback and attaches the arguments to it.
/// </summary>
/// <typeparam name="T1">The type of the first argument.</typeparam>
/// <typeparam name="T2">The type of the second argument.</typeparam>
/// <typeparam name="T3">The type of the third argument.</typeparam>
/// <typeparam name="T4">The type of the fourth argument.</typeparam>
public class Signal<T1, T2, T3, T4> : BaseSignal {
    /// <summary>
    /// This method will be invoked on a dispatch.
    /// </summary>
    private event Action<T1, T2, T3, T4> callbacks = delegate { };

    /// <summary>
    /// Creates a new instance of Signal.
    /// </summary>
    public Signal() {
    }

    /// <summary>
    /// Add a callback to the signal.
    /// </summary>
    /// <param name="callback">The callback to add.</param>
    public void Add(Action<T1, T2, T3, T4> callback) {
        OnPreAdd(callback);
        // A callback added twice runs twice per dispatch, and a single Remove deletes only its
        // last occurrence.
        callbacks += callback;
    }

    /// <summary>
    /// Add a callback to the signal if the instance does not already exist in the callback list. 
    /// </summary>
    /// <param name="callback">The callback to add.</param>
    public void AddUnique(Action<T1, T2, T3, T4> callback) {
        // Equality is by method and target, so a new lambda created on each call never matches and
        // is added again every time.
        if (!Contains(callback)) {
            OnPreAdd(callback);
            callbacks += callback;
        }
    }

    /// <summary>
    /// Removes a callback from the signal.
    /// </summary>
    /// <param name="callback">The callback to remove.</param>
    public void Remove(Action<T1, T2, T3, T4> callback) {
        callbacks -= callback;
    }

    /// <summary>
    /// Removes a callback if the instance is known to exist. When the instance does not exist, an exception would be
    /// thrown.
    /// </summary>
    /// <param name="callback">The callback to remove.</param>
    public override void RemoveDelegate(Delegate callback) {
        // Only an Action<T1, T2, T3, T4> passes this cast; any other delegate type throws
        // InvalidCastException, while an absent one is ignored.
        callbacks -= (Action<T1, T2, T3, T4>) callback;
    }

    /// <summary>
    /// Removes all callbacks.
    /// </summary>
    public void RemoveAll() {
        // Keeps an empty placeholder instead of null, so that Dispatch can run with no subscribers
        // and never throws for lack of one.
        callbacks = delegate { };
    }

    /// <summary>
    /// Dispatches the signal.
    /// </summary>
    public void Dispatch(T1 arg1, T2 arg2, T3 arg3, T4 arg4) {
        OnPreDispatched();
        // Subscribers run one by one in order; an exception from any of them aborts the rest of
        // the dispatch.
        callbacks(arg1, arg2, arg3, arg4);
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
    public static Signal<T1, T2, T3, T4> operator +(Signal<T1, T2, T3, T4> signal, Action<T1, T2, T3, T4> callback) {
        signal.Add(callback);
        return signal;
    }

    /// <summary>
    /// Syntax sugar for Remove().
    /// </summary>
    public static Signal<T1, T2, T3, T4> operator -(Signal<T1, T2, T3, T4> signal, Action<T1, T2, T3, T4> callback) {
        signal.Remove(callback);
        return signal;
    }
}
