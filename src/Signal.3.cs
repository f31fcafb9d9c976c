using System;

/// <summary>
/// A class that can redirect a callback and attaches the arguments to it.
/// </summary>
/// <typeparam name="T1">The type of the first argument.</typeparam>
/// <typeparam name="T2">The type of the second argument.</typeparam>
public class Signal<T1, T2> : BaseSignal {
    /// <summary>
    /// This method will be invoked on a dispatch.
    /// </summary>
    private event Action<T1, T2> callbacks = delegate { };

    /// <summary>
    /// Creates a new instance of Signal.
    /// </summary>
    public Signal() {
    }

    /// <summary>
    /// Add a callback to the signal.
    /// </summary>
    /// <param name="callback">The callback to add.</param>
    public void Add(Action<T1, T2> callback) {
        OnPreAdd(callback);
        // OnPreAdd runs first, so the multi-add logger compares against the list before this
        // callback joins it.
        callbacks += callback;
    }

    /// <summary>
    /// Add a callback to the signal if the instance does not already exist in the callback list. 
    /// </summary>
    /// <param name="callback">The callback to add.</param>
    public void AddUnique(Action<T1, T2> callback) {
        // The duplicate test and the add are separate steps, so this is not atomic across threads.
        if (!Contains(callback)) {
            OnPreAdd(callback);
            callbacks += callback;
        }
    }

    /// <summary>
    /// Removes a callback from the signal.
    /// </summary>
    /// <param name="callback">The callback to remove.</param>
    public void Remove(Action<T1, T2> callback) {
        callbacks -= callback;
    }

    /// <summary>
    /// Removes a callback if the instance is known to exist. When the instance does not exist, an exception would be
    /// thrown.
    /// </summary>
    /// <param name="callback">The callback to remove.</param>
    public override void RemoveDelegate(Delegate callback) {
        // A delegate of any other type, even with a matching signature, throws
        // InvalidCastException here.
        callbacks -= (Action<T1, T2>) callback;
    }

    /// <summary>
    /// Removes all callbacks.
    /// </summary>
    public void RemoveAll() {
        // Drops every subscriber at once and restores the empty placeholder, so later dispatches
        // call nothing and throw nothing.
        callbacks = delegate { };
    }

    /// <summary>
    /// Dispatches the signal.
    /// </summary>
    public void Dispatch(T1 arg1, T2 arg2) {
        OnPreDispatched();
        // Callbacks run in the order they were added; if one throws, later callbacks in that
        // dispatch are skipped.
        callbacks(arg1, arg2);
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
    public static Signal<T1, T2> operator +(Signal<T1, T2> signal, Action<T1, T2> callback) {
        signal.Add(callback);
        return signal;
    }

    /// <summary>
    /// Syntax sugar for Remove().
    /// </summary>
    public static Signal<T1, T2> operator -(Signal<T1, T2> signal, Action<T1, T2> callback) {
        signal.Remove(callback);
        return signal;
    }
}
