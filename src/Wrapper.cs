/*
 * Stands in for Unity's Input.GetAxis, returning scripted axis values while a simulated movement
 * runs and the real input otherwise.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Wrapper
{
    public Wrapper()
    {
    }

    public virtual float GetAxis(object axis)
    {
        // Only the axis that matches the simulated direction gets a value. Forward and backward
        // set Vertical to +0.1 and -0.1, and right and left set Horizontal to +0.1 and -0.1; for
        // example, direction left with axis Vertical yields 0.
        float simulatedInput = 0;

        if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(global::gunpowder.simulationDirection, "forward") && global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(axis, "Vertical")) simulatedInput = 0.1f;
        else if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(global::gunpowder.simulationDirection, "backward") && global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(axis, "Vertical")) simulatedInput = -0.1f;
        else if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(global::gunpowder.simulationDirection, "left") && global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(axis, "Horizontal")) simulatedInput = -0.1f;
        else if (global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(global::gunpowder.simulationDirection, "right") && global::Boo.Lang.Runtime.RuntimeServices.EqualityOperator(axis, "Horizontal")) simulatedInput = 0.1f;

        // The simulated value is computed either way but used only while gunpowder.simulation is
        // set; otherwise axis is coerced to a string for Unity's input.
        if (global::gunpowder.simulation)
            return simulatedInput;
        else
            return global::UnityEngine.Input.GetAxis(((global::System.String)(!(axis is global::System.String) ? global::Boo.Lang.Runtime.RuntimeServices.Coerce(axis, typeof(global::System.String)) : axis)));
    }
}
