/*
 * Checks that the static debug hooks fire in order as a signal is created, added to and
 * dispatched, and that SignalValidator's leak and multi-add logging writes to standard error.
 * xUnit builds a new instance for each test. The constructor sends standard error into a
 * StringWriter, and Dispose restores it and clears the three hooks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

/// <summary>
/// Runs the tests that set the global debug hooks and standard error apart from all others.
/// </summary>
[CollectionDefinition("Debug hooks", DisableParallelization = true)]
public class DebugHookCollection {
}

/// <summary>
/// Tests of the debug hooks and of SignalValidator's logging; each puts the hooks and standard error back.
/// </summary>
[Collection("Debug hooks")]
public class DebugHookTests : IDisposable {
    /// <summary>
    /// Held so that Dispose can put the process-wide error writer back after each test.
    /// </summary>
    private readonly TextWriter error = Console.Error;
    private readonly StringWriter log = new StringWriter();

    public DebugHookTests() {
        Console.SetError(log);
    }

    public void Dispose() {
        Console.SetError(error);
        // The hooks are static, so leaving them set would let them run during later tests.
        BaseSignal.DebugInstanceCreated = null;
        BaseSignal.DebugPreAdd = null;
        BaseSignal.DebugPreDispatch = null;
    }

    [Fact]
    public void HooksRunOnCreateBeforeAddAndBeforeDispatch() {
        List<string> calls = new List<string>();
        Action<string> callback = a => calls.Add("callback " + a);
        BaseSignal.DebugInstanceCreated = s => calls.Add("created " + s.GetType().Name);
        // Contains returning False here shows that the pre-add hook runs before the callback joins
        // the signal.
        BaseSignal.DebugPreAdd = (s, c) => calls.Add("pre-add " + s.Contains(c));
        BaseSignal.DebugPreDispatch = s => calls.Add("pre-dispatch");
        Signal<string> signal = new Signal<string>();
        signal.Add(callback);
        signal.Dispatch("x");
        // Signal`1 is the runtime name of a generic type with one type parameter.
        Assert.Equal(new[] { "created Signal`1", "pre-add False", "pre-dispatch", "callback x" }, calls);
    }

    [Fact]
    public void LeakLoggingNamesTheDestroyedCallback() {
        SignalValidator.EnableLeakValidationLogging();
        Destroyable target = new Destroyable();
        Signal signal = new Signal();
        signal.Add(target.Handle);
        signal.Dispatch();
        // While the target is not destroyed, dispatching logs nothing.
        Assert.Equal("", log.ToString());
        target.Destroyed = true;
        signal.Dispatch();
        string text = log.ToString();
        Assert.Contains("20003", text);
        Assert.Contains("'Handle' by 'Destroyable'", text);
    }

    [Fact]
    public void MultiAddLoggingWarnsOnlyOnASecondAdd() {
        SignalValidator.EnableMultiAddValidationLogging();
        Action<int, int, int, int> callback = (a, b, c, d) => { };
        Signal<int, int, int, int> signal = new Signal<int, int, int, int>();
        signal.Add(callback);
        // AddUnique finds the callback already present, so it adds nothing and logs no warning;
        // the += on the next line is the second add.
        signal.AddUnique(callback);
        Assert.Equal("", log.ToString());
        signal += callback;
        Assert.Contains("20003", log.ToString());
        Assert.Contains("added multiple times", log.ToString());
    }
}
