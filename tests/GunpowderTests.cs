using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// gunpowder keeps its suite in static state, so each test starts it afresh; tests of one class
/// never run in parallel.
/// </summary>
public class GunpowderTests
{
    /// <summary>
    /// Two specs that expect unequal numbers; the second checks inside the callback of a simulated
    /// movement, so its failure must be logged after the first.
    /// </summary>
    private class failingSpecs : gunpowder
    {
        public override void run()
        {
            describe("a spec", () =>
            {
                beforeEach(() => loadScene("test"));
                it("fails", () => expect(1).toEqual(5));
                it("fails after a simulation", () => _().simulate.movement("forward", 1, () => expect(2).toEqual(6)));
            });
        }
    }

    private static (string output, string errors) Run(Action start)
    {
        gunpowder.testsToRun = new UnityScript.Lang.Array();
        gunpowder.beforesToRun = new UnityScript.Lang.Array();
        // Zeroing the counters keeps one test's totals out of the next test's summary.
        gunpowder.testCount = gunpowder.failCount = gunpowder.pendingCount = 0;
        gunpowder.testsFinished = gunpowder.failedExpectation = gunpowder.simulation = false;
        StringWriter output = new StringWriter(), errors = new StringWriter();
        TextWriter oldOutput = Console.Out, oldErrors = Console.Error;
        Console.SetOut(output);
        Console.SetError(errors);
        try
        {
            start();
        }
        finally
        {
            // Restoring in finally means an exception from start still leaves later tests writing
            // to the real console.
            Console.SetOut(oldOutput);
            Console.SetError(oldErrors);
        }
        return (output.ToString(), errors.ToString());
    }

    [Fact]
    public void TheExampleRunsTheSuiteOfTheLevelTestAndItPasses()
    {
        // Invoking the example's entry point runs its top-level statements, which register level
        // "test" and call Application.Run.
        var (output, errors) = Run(() => Assembly.Load("example").EntryPoint.Invoke(null, new object[] { new string[0] }));

        Assert.StartsWith("Running Gunpowder specs...", output);
        Assert.Contains("PASS: 30 tests, 0 failures, 3 pending, ", output);
        Assert.Equal("", errors);
    }

    [Fact]
    public void AFailedExpectationIsLoggedAndFailsTheRun()
    {
        Application.levels["test"] = () => new GameObject("specs").AddComponent<failingSpecs>();

        var (output, errors) = Run(() => Application.Run("test", () => gunpowder.simulation));

        // LogError writes with WriteLine, so trimming and normalising line endings makes the check
        // independent of the platform's newline.
        Assert.Equal("Expected 1 to equal 5\nExpected 2 to equal 6", errors.Trim().ReplaceLineEndings("\n"));
        Assert.Contains("FAIL: 2 tests, 2 failures, 0 pending, ", output);
    }

    [Fact]
    public void ASuiteWithNoSpecsToRunEndsWithItsSummary()
    {
        Application.levels["test"] = () => new GameObject("specs").AddComponent<gunpowder>();

        var (output, _) = Run(() => Application.Run("test", () => gunpowder.simulation));

        Assert.Contains("PASS: 0 tests, 0 failures, 0 pending, ", output);
    }
}
