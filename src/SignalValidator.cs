using System;

/// <summary>
/// A class to provide basic debugging functionalities for Signals.
/// </summary>
public static class SignalValidator {
    /// <summary>
    /// Enables logging for leaked callbacks that might've been destroyed without removing the callback.
    /// </summary>
    public static void EnableLeakValidationLogging() {
        // Overwrites any earlier DebugPreDispatch hook instead of chaining, so only one
        // pre-dispatch hook is active.
        BaseSignal.DebugPreDispatch = OnDebugPreDispatch;
    }

    /// <summary>
    /// Internal method.
    /// </summary>
    private static void OnDebugPreDispatch(BaseSignal signal) {
        // Runs on every dispatch of every signal, and scans the whole callback list each time.
        signal.Validate(OnValidationFail);
    }

    /// <summary>
    /// Enables logging makes you aware about delegates that are added multiple times to Signals.
    /// </summary>
    public static void EnableMultiAddValidationLogging() {
        // Replaces any earlier DebugPreAdd hook rather than combining with it.
        BaseSignal.DebugPreAdd = OnDebugPreAdd;
    }

    /// <summary>
    /// Internal method.
    /// </summary>
    private static void OnValidationFail(Delegate failedDelegate) {
        // DeclaringType is null for some dynamic methods, which would throw here.
        Logger.Error(20003, "Signal validation failed for callback '" + failedDelegate.Method.Name + "' by '" +
           failedDelegate.Method.DeclaringType.FullName + "'. Maybe the object got destroyed without calling Signal.Remove().");
    }

    /// <summary>
    /// Internal method.
    /// </summary>
    private static void OnDebugPreAdd(BaseSignal signal, Delegate callback) {
        // Runs before the add, so a hit means the callback is already present.
        if (signal.Contains(callback)) {
            Logger.Error(20003, "Signal callback '" + callback.Method.Name + "' of '" +
                callback.Method.DeclaringType.FullName + "' was added multiple times. Use AddUnique if you want " +
                "to lazy add once.");
        }
    }
}
