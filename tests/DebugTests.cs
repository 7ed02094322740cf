/*
 * Captures what G_Debug writes by redirecting Console.Out, then checks in one run that a removed
 * category is hidden and that None still prints. It also checks how a colour and a category prefix
 * shape the lines. The finally block undoes the prefix, the colour and the redirection so that
 * later tests see the defaults.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DebugTests
{
    [Fact]
    public void CategoriesFilterColourAndPrefixTheLog()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            G_Debug.RemoveFlag(G_Debug.F_DebugType.Default);
            // Default was just removed, so this line must not appear.
            G_Debug.Log(G_Debug.F_DebugType.Default, "hidden");
            G_Debug.Log(G_Debug.F_DebugType.None, "uncategorised");
            G_Debug.AddFlag(G_Debug.F_DebugType.Default);
            // Calls without a category behave as Default: this one prints bare, and after
            // SetPrefix the assertion lines carry [Default].
            G_Debug.Log("plain");

            G_Debug.SetColor(LogType.Warning, G_Debug.F_DebugType.Default, "#ff0000");
            G_Debug.SetPrefix(G_Debug.F_DebugType.Default, true);
            G_Debug.LogWarning(G_Debug.F_DebugType.Default, "careful");
            G_Debug.LogFormat(G_Debug.F_DebugType.Default, "{0} laps", 3);
            // The two arguments are joined into "lap 4" and written with an Error: label.
            G_Debug.LogAssertion("lap ", 4);
            G_Debug.LogAssertionFormat("{0} laps", 5);

            Assert.Equal(new[]
            {
                "▷ uncategorised",
                "▷ plain",
                "Warning: <color=#ff0000>▷ [Default] careful</color>",
                "▷ [Default] 3 laps",
                "Error: ▷ [Default] lap 4",
                "Error: ▷ [Default] 5 laps",
            }, output.ToString().TrimEnd('\n').Split('\n'));
        }
        finally
        {
            G_Debug.SetPrefix(G_Debug.F_DebugType.Default, false);
            G_Debug.SetColor(LogType.Warning, G_Debug.F_DebugType.Default, null);
            Console.SetOut(console);
        }
    }
}
