using System;

/// <summary>
/// Writes the library's log messages to standard error.
/// </summary>
public static class Logger {
    /// <summary>
    /// Logs an error with its code on one line of standard error.
    /// </summary>
    /// <param name="code">The number that identifies the error.</param>
    /// <param name="message">The text of the error.</param>
    public static void Error(int code, string message) {
        Console.Error.WriteLine("Error " + code + ": " + message);
    }
}
