/*
 * Exercises signals of zero to four arguments without the debug hooks: dispatch order and
 * arguments, AddUnique, the removal calls, Contains, the invocation list and Validate.
 * Destroyable's Equals answers true for null once Destroyed is set, which is what Validate is
 * expected to flag.
 */
using System;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// A callback target that, like a destroyed engine object, reports equality with null once destroyed.
/// </summary>
public class Destroyable {
    public bool Destroyed;

    public void Handle() {
    }

    public override bool Equals(object other) {
        return other == null ? Destroyed : ReferenceEquals(this, other);
    }

    /// <summary>
    /// A constant hash stays consistent with Equals, because equal objects are always the same
    /// instance.
    /// </summary>
    public override int GetHashCode() {
        return 0;
    }
}

/// <summary>
/// Tests of the signals that touch none of the global debug hooks.
/// </summary>
public class SignalTests {
    /// <summary>
    /// Gives Validate a delegate with no target, which the test expects to pass.
    /// </summary>
    private static void Static() {
    }

    [Fact]
    public void DispatchCallsEveryCallbackInOrderWithTheArguments() {
        List<string> calls = new List<string>();
        Signal s0 = new Signal();
        s0.Add(() => calls.Add("0a"));
        s0 += () => calls.Add("0b");
        s0.Dispatch();
        Signal<int> s1 = new Signal<int>();
        s1.Add(a => calls.Add("1a" + a));
        s1 += a => calls.Add("1b" + a);
        s1.Dispatch(1);
        Signal<int, string> s2 = new Signal<int, string>();
        s2.Add((a, b) => calls.Add("2a" + a + b));
        s2 += (a, b) => calls.Add("2b" + a + b);
        s2.Dispatch(1, "x");
        Signal<int, string, bool> s3 = new Signal<int, string, bool>();
        s3.Add((a, b, c) => calls.Add("3a" + a + b + c));
        s3 += (a, b, c) => calls.Add("3b" + a + b + c);
        s3.Dispatch(1, "x", true);
        Signal<int, string, bool, char> s4 = new Signal<int, string, bool, char>();
        s4.Add((a, b, c, d) => calls.Add("4a" + a + b + c + d));
        s4 += (a, b, c, d) => calls.Add("4b" + a + b + c + d);
        s4.Dispatch(1, "x", true, 'y');
        // Each signal runs its two callbacks in the order they were added, through Add or through
        // +=. A bool prints as True when concatenated.
        Assert.Equal(new[] { "0a", "0b", "1a1", "1b1", "2a1x", "2b1x", "3a1xTrue", "3b1xTrue", "4a1xTruey", "4b1xTruey" },
            calls);
    }

    [Fact]
    public void AddUniqueSkipsAnEqualDelegate() {
        int count = 0;
        Action<int> callback = a => count += a;
        Signal<int> signal = new Signal<int>();
        signal.AddUnique(callback);
        // Wrapping callback.Invoke makes a new delegate whose target is callback, so it differs
        // from callback and is added. The third call is skipped, which leaves two callbacks and a
        // count of 2.
        signal.AddUnique(new Action<int>(callback.Invoke));
        signal.AddUnique(callback);
        signal.Dispatch(1);
        Assert.Equal(2, count);
    }

    [Fact]
    public void RemoveTakesCallbacksOut() {
        int count = 0;
        Action callback = () => count++;
        Signal signal = new Signal();
        signal.Add(callback);
        signal.Add(callback);
        // The same delegate added twice gives two entries, and Remove takes out one, so a dispatch
        // adds 1 once.
        signal.Remove(callback);
        signal.Dispatch();
        Assert.Equal(1, count);
        signal -= callback;
        signal.Dispatch();
        Assert.Equal(1, count);

        BaseSignal typed = new Signal<int, int>();
        Action<int, int> pair = (a, b) => count++;
        ((Signal<int, int>) typed).Add(pair);
        typed.RemoveDelegate(pair);
        Assert.False(typed.Contains(pair));
        // A delegate of the wrong type is expected to throw rather than be ignored.
        Assert.Throws<InvalidCastException>(() => typed.RemoveDelegate(callback));

        Signal<int, int, int, int> full = new Signal<int, int, int, int>();
        full += (a, b, c, d) => count++;
        full.RemoveAll();
        full.Dispatch(1, 2, 3, 4);
        // RemoveAll leaves nothing to run, so count stays at 1.
        Assert.Equal(1, count);
    }

    [Fact]
    public void ContainsAndInvocationListShowTheCallbacks() {
        Action<int, int, int> callback = (a, b, c) => { };
        Signal<int, int, int> signal = new Signal<int, int, int>();
        // A new signal already lists one entry, so the first added callback sits at index 1.
        Assert.Single(signal.GetInvocationList());
        Assert.False(signal.Contains(callback));
        signal.Add(callback);
        Assert.True(signal.Contains(callback));
        Assert.Equal(2, signal.GetInvocationList().Length);
        Assert.Equal(callback, signal.GetInvocationList()[1]);
    }

    [Fact]
    public void ValidateFailsOnlyDestroyedTargetsAndMayRemoveThem() {
        Destroyable live = new Destroyable();
        Destroyable dead = new Destroyable { Destroyed = true };
        Signal signal = new Signal();
        signal.Add(Static);
        signal.Add(live.Handle);
        signal.Add(dead.Handle);
        List<Delegate> failed = new List<Delegate>();
        signal.Validate(del => {
            failed.Add(del);
            signal.RemoveDelegate(del);
        });
        // Only the destroyed target fails. Static has no target, and live does not equal null.
        // Removing a callback from inside Validate is expected to work.
        Assert.Equal(new Delegate[] { new Action(dead.Handle) }, failed);
        Assert.False(signal.Contains(new Action(dead.Handle)));
        // The initial entry, Static and live remain.
        Assert.Equal(3, signal.GetInvocationList().Length);
    }
}
