/*
 * Wraps a scene GameObject looked up by name, so specs can move it or pass it to a Matcher, which
 * unwraps it through getGameObject.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Selector
{
    public Simulate simulate;

    /// <summary>
    /// The lookup happens once in the constructor; the field is null when GameObject.Find matched
    /// nothing.
    /// </summary>
    public object _gameObject;

    public Selector(object selector)
    {
        simulate = new Simulate();

        // A selector that is not a string is coerced to a string name first; gunpowder._() with no
        // argument passes the empty string.
        _gameObject = global::UnityEngine.GameObject.Find(((global::System.String)(!(selector is global::System.String) ? global::Boo.Lang.Runtime.RuntimeServices.Coerce(selector, typeof(global::System.String)) : selector)));
    }

    public virtual void moveTo(object x, object y, object z)
    {
        global::UnityEngine.Vector3 position = new UnityEngine.Vector3(global::Boo.Lang.Runtime.RuntimeServices.UnboxSingle(x), global::Boo.Lang.Runtime.RuntimeServices.UnboxSingle(y), global::Boo.Lang.Runtime.RuntimeServices.UnboxSingle(z));

        object transform = UnityScript.Lang.UnityRuntimeServices.GetProperty(_gameObject, "transform");

        global::Boo.Lang.Runtime.RuntimeServices.SetProperty(transform, "position", position);

        // Propagates the position change, made through the dynamically read transform, back to
        // _gameObject's transform member.
        UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {
        new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(_gameObject, "transform", transform)
    });
    }

    /// <summary>
    /// Duck typed, so Matcher can call it by name and use the result dynamically.
    /// </summary>
    [global::Boo.Lang.DuckTypedAttribute()]
    public virtual dynamic getGameObject()
    {
        return _gameObject;
    }
}
