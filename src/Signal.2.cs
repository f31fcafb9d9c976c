using System;

/// <summary>
/// A class that can redirect a callback and attach an argument to it. If you want more parameters, you can check out
/// all the flavours:
/// Signal, Signal<T1>, Signal<T1, T2>, Signal<T1, T2, T3>, Signal<T1, T2, T3, T4>.
/// </summary>
/// <typeparam name="T1">The type of the first argument.</typeparam>
public class Signal<T1> : BaseSignal {
    /// <summary>
    /// This method will be invoked on a dispatch.
    /// </summary>
    private event Action<T1> callbacks = delegate { };

    /// <summary>
    /// Creates a new instance of Signal.
    /// </summary>
    public Signal() {
    }

    /// <summary>
    /// Add a callback to the signal.
    /// </summary>
    /// <param name="callback">The callback to add.</param>
    public void Add(Action<T1> callback) {
        OnPreAdd(callback);
        // Adding the same callback twice makes it run twice per dispatch; one Remove takes out
        // only the last copy.
        callbacks += callback;
    }

    /// <summary>
    /// Add a callback to the signal if the instance does not already exist in the callback list. 
    /// </summary>
    /// <param name="callback">The callback to add.</param>
    public void AddUnique(Action<T1> callback) {
        // Contains uses delegate equality, so a lambda written anew each call never matches and is
        // added every time.
        if (!Contains(callback)) {
            OnPreAdd(callback);
            callbacks += callback;
        }
    }

    /// <summary>
    /// Removes a callback from the signal.
    /// </summary>
    /// <param name="callback">The callback to remove.</param>
    public void Remove(Action<T1> callback) {
        callbacks -= callback;
    }

    /// <summary>
    /// Removes a callback if the instance is known to exist. When the instance does not exist, an exception would be
    /// thrown.
    /// </summary>
    /// <param name="callback">The callback to remove.</param>
    public override void RemoveDelegate(Delegate callback) {
        // Throws InvalidCastException for any other delegate type, even one with the same
        // signature.
        callbacks -= (Action<T1>) callback;
    }

    /// <summary>
    /// Removes all callbacks.
    /// </summary>
    public void RemoveAll() {
        // Keeps an empty delegate in place so that the invocation list and Dispatch always have at
        // least one entry.
        callbacks = delegate { };
    }

    /// <summary>
    /// Dispatches the signal.
    /// </summary>
    public void Dispatch(T1 arg1) {
        OnPreDispatched();
        // Every callback receives the same arg1; a reference argument changed by one callback is
        // seen changed by the next.
        callbacks(arg1);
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
    public static Signal<T1> operator +(Signal<T1> signal, Action<T1> callback) {
        signal.Add(callback);
        return signal;
    }

    /// <summary>
    /// Syntax sugar for Remove().
    /// </summary>
    public static Signal<T1> operator -(Signal<T1> signal, Action<T1> callback) {
        signal.Remove(callback);
        return signal;
    }
}
