/*
 * Starts a simulated movement by setting gunpowder's static simulation fields; gunpowder.Update
 * counts the duration down and Wrapper.GetAxis reads the direction.
 */
using System;

[Serializable]
public class Simulate
{
    public Simulate()
    {
    }

    public virtual void movement(object direction, object duration, System.Action callback)
    {
        global::gunpowder.simulation = true;
        global::gunpowder.simulationDuration = duration;
        global::gunpowder.simulationCallback = callback;
        global::gunpowder.simulationDirection = direction;
    }
}
