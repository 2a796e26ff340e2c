/*
 * Runs specs across repeated loads of one scene and keeps all progress in static fields, because
 * each spec ends by reloading the level. The first Start calls run() to declare specs through
 * describe, beforeEach, it and loadScene. Each later Start runs one spec, counts its failure and
 * reloads the scene named by loadScene, which starts this component again. A spec that calls
 * Simulate.movement leaves the reload to Update, which waits out the duration and calls the
 * callback first. After the last spec, the next Start logs the summary.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[Serializable]
public class gunpowder : UnityEngine.MonoBehaviour
{
    public delegate object LoadScene(object name);

    public delegate int BeforeEach(System.Action func);

    public delegate void Context(object name, System.Action func);

    public delegate global::Matcher Expect(object actual);

    /// <summary>
    /// Each entry is a hash holding the befores active when the spec was declared and the spec
    /// body.
    /// </summary>
    [NonSerialized]
    public static global::UnityScript.Lang.Array testsToRun = new global::UnityScript.Lang.Array();

    [NonSerialized]
    public static global::UnityScript.Lang.Array beforesToRun = new global::UnityScript.Lang.Array();

    /// <summary>
    /// Counts runnable specs, added in one step by beginTests, and pending ones, added one by one
    /// by it without a body.
    /// </summary>
    [NonSerialized]
    public static int testCount;

    [NonSerialized]
    public static int failCount;

    [NonSerialized]
    public static int pendingCount;

    /// <summary>
    /// Set by Matcher.failed during a spec and cleared by updateTestResults, so a spec counts as
    /// one failure however many checks fail.
    /// </summary>
    [NonSerialized]
    public static bool failedExpectation;

    [NonSerialized]
    public static bool testsFinished;

    [NonSerialized]
    public static object sceneName;

    /// <summary>
    /// While true, Wrapper.GetAxis returns scripted input and Update counts down instead of the
    /// runner reloading at once.
    /// </summary>
    [NonSerialized]
    public static bool simulation;

    [NonSerialized]
    public static object simulationDuration;

    [NonSerialized]
    public static object simulationCallback;

    [NonSerialized]
    public static object simulationDirection;

    public global::gunpowder.LoadScene loadScene;

    public global::gunpowder.BeforeEach beforeEach;

    public global::gunpowder.Context context;

    public global::gunpowder.Context describe;

    public global::gunpowder.Expect expect;

    public global::gunpowder.Expect match;

    /// <summary>
    /// Shared input wrapper, so scene scripts such as player read simulated axes during a spec.
    /// </summary>
    [NonSerialized]
    public static Wrapper Input = new Wrapper();

    /// <summary>
    /// Binds each delegate field to its body, so spec code can call loadScene, beforeEach, context,
    /// describe, expect and match like functions.
    /// </summary>
    public gunpowder()
    {
        loadScene = new global::gunpowder.LoadScene(this.loadSceneBody);

        beforeEach = new global::gunpowder.BeforeEach(this.beforeEachBody);

        context = new global::gunpowder.Context(this.contextBody);

        describe = new global::gunpowder.Context(this.describeBody);

        expect = new global::gunpowder.Expect(this.expectBody);

        match = new global::gunpowder.Expect(this.matchBody);
    }

    public virtual global::Selector _()
    {
        return new Selector(string.Empty);
    }

    public virtual global::Selector _(object selector)
    {
        return new Selector(selector);
    }

    public virtual void it(object name)
    {
        testCount = checked(testCount + 1);

        pendingCount = checked(pendingCount + 1);
    }

    /// <summary>
    /// The body is ignored, so the spec is only counted as pending.
    /// </summary>
    public virtual void xit(object name, System.Action func)
    {
        it(name);
    }

    public virtual void it(object name, System.Action func)
    {
        global::Boo.Lang.Hash hash = new global::Boo.Lang.Hash();

        // Copies the current stack, because describeBody pops its befores when the block ends and
        // the spec must still run them later.
        hash.Add("befores", new global::UnityScript.Lang.Array(global::gunpowder.beforesToRun));

        hash.Add("test", func);

        testsToRun.Push(hash);
    }

    public virtual void run()
    {
    }

    public virtual void Start()
    {
        // Static state survives the reload, so an empty queue here means a fresh run that still
        // has to collect specs.
        if (!testsFinished)
        {
            if (testsToRun.length == 0)
            {
                beginTests();
            }
            else
            {
                runNextTest();

                updateTestResults();

                // A spec that started a simulation leaves the reload to Update, which runs once
                // the simulation ends.
                if (!simulation) resetScene();
            }
        }
        else
        {
            // Any failure makes the status FAIL; the seconds come from Time.time, which Unity does
            // not reset when a level loads.
            string status = failCount <= 0 ? "PASS: " : "FAIL: ";

            global::UnityEngine.Debug.Log(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(global::Boo.Lang.Runtime.RuntimeServices.op_Addition(status, testCount), " tests, "), failCount), " failures, "), pendingCount), " pending, "), global::UnityEngine.Time.time), " secs."));
        }
    }

    public virtual void Update()
    {
        if (simulation)
        {
            // Counts frames. With a duration of 3 the value goes 2, 1, 0 over three Updates, and
            // the fourth Update runs the callback, records the result and reloads.
            if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(simulationDuration, 0)) simulationDuration = global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", simulationDuration, 1);
            else
            {
                // Expectations made inside the callback set failedExpectation, so the results are
                // counted only after it returns.
                global::Boo.Lang.Runtime.RuntimeServices.InvokeCallable(simulationCallback, new object[0]);

                updateTestResults();

                simulation = false;

                resetScene();
            }
        }
    }

    public virtual void resetScene()
    {
        UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(global::UnityEngine.Application), "LoadLevel", new object[] {
        sceneName
    }, typeof(global::UnityEngine.MonoBehaviour));
    }

    private void beginTests()
    {
        global::UnityEngine.Debug.Log("Running Gunpowder specs...");

        run();

        // Specs were pushed in declaration order; reversing lets runNextTest Pop them first to
        // last.
        testsToRun.Reverse();

        // Added rather than assigned, because pending specs were already counted while run()
        // declared them.
        testCount = checked(testCount + testsToRun.length);

        // With no spec to run, the same load logs the summary.
        if (testsToRun.length == 0) testsFinished = true;

        Start();
    }

    public virtual void runNextTest()
    {
        // Marked finished before the last spec runs, so the Start after its reload logs the
        // summary.
        if (testsToRun.length == 1) testsFinished = true;

        object test = testsToRun.Pop();

        object before;

        global::System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(global::Boo.Lang.Runtime.RuntimeServices.GetSlice(test, string.Empty, new object[] {
        "befores"
    }));

        // Calls each stored before in registration order, outer blocks first, before the spec body
        // runs.
        for (; enumerator.MoveNext(); global::Boo.Lang.Runtime.RuntimeServices.InvokeCallable(before, new object[0]), UnityScript.Lang.UnityRuntimeServices.Update(enumerator, before)) before = enumerator.Current;

        global::Boo.Lang.Runtime.RuntimeServices.InvokeCallable(global::Boo.Lang.Runtime.RuntimeServices.GetSlice(test, string.Empty, new object[] {
        "test"
    }), new object[0]);
    }

    public virtual void updateTestResults()
    {
        if (failedExpectation)
        {
            failCount = checked(failCount + 1);

            failedExpectation = false;
        }
    }

    public virtual void Main()
    {
    }

    [global::Boo.Lang.DuckTypedAttribute()]
    internal object loadSceneBody(object name)
    {
        // Stores the name that resetScene reloads after every spec.
        return sceneName = name;
    }

    internal int beforeEachBody(System.Action func)
    {
        return beforesToRun.Push(func);
    }

    internal void contextBody(object name, System.Action func)
    {
        describe(name, func);
    }

    /// <summary>
    /// Scopes beforeEach to the block by popping the befores registered while func runs. With 1
    /// outer before and 2 added inside, count is 1 and newCount 3, so two are popped.
    /// </summary>
    internal void describeBody(object name, System.Action func)
    {
        int count = beforesToRun.length;

        global::Boo.Lang.Runtime.RuntimeServices.InvokeCallable(func, new object[0]);

        int newCount = beforesToRun.length;

        for (int i = 0; i < checked(newCount - count); i = checked(i + 1))
        {
            beforesToRun.Pop();
        }
    }

    internal global::Matcher expectBody(object actual)
    {
        return new Matcher(actual);
    }

    /// <summary>
    /// Builds a silent matcher whose failures set only its own state, for wrapping in
    /// expect(...).toPass() or toFail().
    /// </summary>
    internal global::Matcher matchBody(object actual)
    {
        global::Boo.Lang.Hash hash = new global::Boo.Lang.Hash();

        hash.Add("showErrors", false);

        return new Matcher(actual, hash);
    }
}
