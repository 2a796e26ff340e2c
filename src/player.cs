/*
 * Each frame, moves its object along x by the Vertical axis and along z by the Horizontal axis,
 * reading gunpowder.Input so simulated movement drives it.
 */
using System;

[Serializable]
public class player : UnityEngine.MonoBehaviour
    {
        public player()
        {
        }

        public virtual void Update()
        {
            float vertical = global::gunpowder.Input.GetAxis("Vertical");

            float horizontal = global::gunpowder.Input.GetAxis("Horizontal");

            // transform.position returns a copy, so each coordinate is changed on a local vector
            // and assigned back.
            global::UnityEngine.Vector3 position = transform.position;

            position.x = transform.position.x + vertical;

            transform.position = position;

            position = transform.position;

            position.z = transform.position.z + horizontal;

            transform.position = position;
        }

        public virtual void Main()
        {
        }
    }
