using System;

/// <summary>
/// A class that can redirect a callback without having any parameters attached.
/// </summary>
public class Signal : BaseSignal {
    /// <summary>
    /// This method will be invoked on a dispatch.
    /// </summary>
    private event Action callbacks = () => { };

    /// <summary>
    /// Creates a new instance of Signal.
    /// </summary>
    public Signal() {
    }

    /// <summary>
    /// Add a callback to the signal.
    /// </summary>
    /// <param name="callback">The callback to add.</param>
    public void Add(Action callback) {
        OnPreAdd(callback);
        // The hook runs before the add, so a duplicate check inside it sees only earlier
        // subscriptions.
        callbacks += callback;
    }

    /// <summary>
    /// Add a callback to the signal if the instance does not already exist in the callback list. 
    /// </summary>
    /// <param name="callback">The callback to add.</param>
    public void AddUnique(Action callback) {
        // The check and the add are two steps, so concurrent callers can still insert the same
        // callback twice.
        if (!Contains(callback)) {
            OnPreAdd(callback);
            callbacks += callback;
        }
    }

    /// <summary>
    /// Removes a callback from the signal.
    /// </summary>
    /// <param name="callback">The callback to remove.</param>
    public void Remove(Action callback) {
        callbacks -= callback;
    }

    /// <summary>
    /// Removes a callback if the instance is known to exist. When the instance does not exist, an exception would be
    /// thrown.
    /// </summary>
    /// <param name="callback">The callback to remove.</param>
    public override void RemoveDelegate(Delegate callback) {
        // Throws InvalidCastException if the delegate is not an Action; removing one that is not
        // subscribed does nothing.
        callbacks -= (Action) callback;
    }

    /// <summary>
    /// Removes all callbacks from the signal.
    /// </summary>
    public void RemoveAll() {
        // Resets to an empty delegate rather than null, so Dispatch never needs a null check.
        callbacks = () => { };
    }

    /// <summary>
    /// Dispatches the signal.
    /// </summary>
    public void Dispatch() {
        OnPreDispatched();
        // Callbacks run in subscription order; an exception stops the rest from running.
        callbacks();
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
    public static Signal operator +(Signal signal, Action callback) {
        signal.Add(callback);
        return signal;
    }

    /// <summary>
    /// Syntax sugar for Remove().
    /// </summary>
    public static Signal operator -(Signal signal, Action callback) {
        signal.Remove(callback);
        return signal;
    }
}
