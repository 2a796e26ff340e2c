/*
 * Checks one value against an expectation and reports failures to the spec runner in gunpowder. A
 * matcher comes from gunpowder's expect or match, can be flipped with not(), and each to... check
 * returns the same matcher so checks can be chained. Every failing check goes through failed(),
 * which always marks this matcher as failed. Unless showErrors was turned off, failed() also logs
 * the message and sets gunpowder.failedExpectation, which the runner counts as one failure per
 * spec. Wrapping another matcher copies its failed state, so toPass and toFail can test the result
 * of a silent match().
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Matcher
{
    /// <summary>
    /// The value being checked. It holds a GameObject when built from a Selector, a Null marker
    /// when built from null, and the value itself otherwise; it stays null when built from another
    /// Matcher.
    /// </summary>
    public object _actual;

    /// <summary>
    /// Set by not() and never cleared, so it inverts every later check on this matcher.
    /// </summary>
    public object _negate;

    /// <summary>
    /// True once any check on this matcher has failed, or copied from a wrapped matcher; only
    /// toPass and toFail read it.
    /// </summary>
    public object _failed;

    /// <summary>
    /// When false, failures are recorded only in _failed and are neither logged nor counted by the
    /// runner.
    /// </summary>
    public object _showErrors;

    public Matcher(object actual, object options)
    {
        initialize(actual, options);
    }

    public Matcher(object actual)
    {
        initialize(actual, new global::Boo.Lang.Hash());
    }

    /// <summary>
    /// Resets the flags before it classifies actual, so calling it again starts from a clean state.
    /// </summary>
    public virtual void initialize(object actual, object options)
    {
        _negate = false;
        _failed = false;

        _showErrors = true;

        // Only a non-null showErrors entry overrides the default, so options without the key leave
        // errors on; match() passes false here.
        if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(global::Boo.Lang.Runtime.RuntimeServices.GetSlice(options, string.Empty, new object[] { "showErrors" }), null)) _showErrors = global::Boo.Lang.Runtime.RuntimeServices.GetSlice(options, string.Empty, new object[] { "showErrors" });

        // A null actual becomes a Null marker, which toExist treats as missing just as it treats a
        // null field.
        if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(actual, null))
        {
            _actual = new Null();
        }
        else
        {
            global::System.Type type = actual.GetType();
            // Only the exact Selector type is unwrapped, through a by-name call to getGameObject.
            // The result is null when the selector's name matched no object, and toExist then
            // reports it as missing.
            if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(type , typeof(global::Selector))) {
                _actual = UnityScript.Lang.UnityRuntimeServices.Invoke(actual, "getGameObject", new object[] {}, typeof(global::UnityEngine.MonoBehaviour));
            } else if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(type , typeof(global::Matcher))) {
                // Wrapping a matcher copies only its failed state and leaves _actual null, so
                // toPass and toFail are the checks that fit this case.
                _failed = UnityScript.Lang.UnityRuntimeServices.GetProperty(actual, "_failed");
            } else {
                _actual = actual;
            }
        }
    }

    /// <summary>
    /// With errors shown, this logs the message and raises the runner's per-spec flag.
    /// updateTestResults later turns that flag into one failCount increment, however many checks
    /// failed.
    /// </summary>
    public virtual void failed(object message)
    {
        if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(_showErrors))
        {
            global::gunpowder.failedExpectation = true;
            global::UnityEngine.Debug.LogError(message);
        }

        _failed = true;
    }

    /// <summary>
    /// Missing means either a null _actual or the Null marker; with not() the check fails when the
    /// value is present instead.
    /// </summary>
    public virtual global::Matcher toExist()
    {
        bool exists = !global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_actual, null);

        if (exists) exists = !global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetTypeOf(_actual), typeof(global::Null));

        if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(_negate))
        {
            if (exists) failed(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Expected ", _actual), " not to exist"));
        }
        else if (!exists) failed(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Expected ", _actual), " to exist"));

        return this;
    }

    /// <summary>
    /// Compares _actual with true through the runtime equality operator instead of converting it to
    /// bool; negated, it fails only on a value equal to true.
    /// </summary>
    public virtual global::Matcher toBeTruthy()
    {
        if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(_negate))
        {
            if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_actual, true)) failed(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Expected ", _actual), " not to be truthy"));
        }
        else if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_actual, true)) failed(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Expected ", _actual), " to be truthy"));

        return this;
    }

    /// <summary>
    /// Mirrors toBeTruthy against false, so the Null marker stored for a null actual does not count
    /// as falsy and fails here.
    /// </summary>
    public virtual global::Matcher toBeFalsy()
    {
        if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(_negate))
        {
            if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_actual, false)) failed(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Expected ", _actual), " not to be falsy"));
        }
        else if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_actual, false)) failed(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Expected ", _actual), " to be falsy"));

        return this;
    }

    /// <summary>
    /// Both the comparison and the message building go through the runtime operators, so expected
    /// and _actual may be of any type; with not() the equal case is the failure.
    /// </summary>
    public virtual global::Matcher toEqual(object expected)
    {
        if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(_negate))
        {
            if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_actual, expected)) failed(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Expected ", _actual), " not to equal "), expected));
        }
        else if (!global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(_actual, expected)) failed(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Expected ", _actual), " to equal "), expected));

        return this;
    }

    /// <summary>
    /// Zero tolerance, so the check passes only when the distance is exactly 0.
    /// </summary>
    public virtual global::Matcher toHavePosition(object expectedX, object expectedY, object expectedZ)
    {
        return toHavePosition(expectedX, expectedY, expectedZ, 0f);
    }

    /// <summary>
    /// _actual must expose transform.position, which means a GameObject from a Selector. The check
    /// passes when the straight-line distance is at most within. For example, actual (1,0,0),
    /// expected (0,0,0) and within 0.5 give distance 1, which is greater than 0.5, so the plain
    /// check fails and the negated one passes.
    /// </summary>
    public virtual global::Matcher toHavePosition(object expectedX, object expectedY, object expectedZ, object within)
    {
        object actualPosition = UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(_actual, "transform"), "position");

        // The expected coordinates are unboxed to float, so they must be numbers the runtime can
        // convert.
        global::UnityEngine.Vector3 expectedPosition = new UnityEngine.Vector3(global::Boo.Lang.Runtime.RuntimeServices.UnboxSingle(expectedX), global::Boo.Lang.Runtime.RuntimeServices.UnboxSingle(expectedY), global::Boo.Lang.Runtime.RuntimeServices.UnboxSingle(expectedZ));

        if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(_negate))
        {
            if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", UnityEngine.Vector3.Distance(((global::UnityEngine.Vector3)(actualPosition)), expectedPosition), within))) failed(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Expected ", UnityScript.Lang.UnityRuntimeServices.GetProperty(_actual, "name")), " not to have position "), expectedPosition), " but got "), actualPosition));
        }
        else if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityEngine.Vector3.Distance(((global::UnityEngine.Vector3)(actualPosition)), expectedPosition), within))) failed(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Expected ", UnityScript.Lang.UnityRuntimeServices.GetProperty(_actual, "name")), " to have position "), expectedPosition), " but got "), actualPosition));

        return this;
    }

    /// <summary>
    /// Visibility is read only from the enabled flag of _actual.renderer, so _actual needs a
    /// renderer property.
    /// </summary>
    public virtual global::Matcher toBeVisible()
    {
        if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(_negate))
        {
            if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(_actual, "renderer"), "enabled"))) failed(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Expected ", UnityScript.Lang.UnityRuntimeServices.GetProperty(_actual, "name")), " not to be visible"));
        }
        else if (!global::Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(_actual, "renderer"), "enabled"))) failed(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Expected ", UnityScript.Lang.UnityRuntimeServices.GetProperty(_actual, "name")), " to be visible"));

        return this;
    }

    /// <summary>
    /// The inverse of toBeVisible: hidden means the renderer is disabled.
    /// </summary>
    public virtual global::Matcher toBeHidden()
    {
        if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(_negate))
        {
            if (!global::Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(_actual, "renderer"), "enabled"))) failed(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Expected ", UnityScript.Lang.UnityRuntimeServices.GetProperty(_actual, "name")), " not to be hidden"));
        }
        else if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(_actual, "renderer"), "enabled"))) failed(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Expected ", UnityScript.Lang.UnityRuntimeServices.GetProperty(_actual, "name")), " to be hidden"));

        return this;
    }

    /// <summary>
    /// Affects every check made after it on this matcher; no call turns negation back off.
    /// </summary>
    public virtual global::Matcher not()
    {
        _negate = true;

        return this;
    }

    /// <summary>
    /// Ignores _negate and fails when this matcher, or the matcher it wrapped, has already failed.
    /// For example, expect(match(x).toEqual(y)).toPass() reports only if the silent match failed.
    /// </summary>
    public virtual void toPass()
    {
        if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(_failed)) failed("Expected to pass but failed");
    }

    /// <summary>
    /// The reverse of toPass: fails when nothing has failed, so a spec can assert that a check made
    /// through match() does fail.
    /// </summary>
    public virtual void toFail()
    {
        if (!global::Boo.Lang.Runtime.RuntimeServices.ToBool(_failed)) failed("Expected to fail but passed");
    }
}
