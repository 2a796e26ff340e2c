using System;

[Serializable]
public class player : UnityEngine.MonoBehaviour
    {
        public player()
        {
        }

        /// <summary>
        /// Vertical input moves the object along x and horizontal along z, e.g. one simulated
        /// "forward" frame adds 0.1 to x.
        /// </summary>
        public virtual void Update()
        {
            float vertical = global::gunpowder.Input.GetAxis("Vertical");

            float horizontal = global::gunpowder.Input.GetAxis("Horizontal");

            float num = ((global::UnityEngine.Component)(this)).transform.position.x + vertical;

            global::UnityEngine.Vector3 position = ((global::UnityEngine.Component)(this)).transform.position;

            position.x = num;

            ((global::UnityEngine.Component)(this)).transform.position = position;

            float num2 = ((global::UnityEngine.Component)(this)).transform.position.z + horizontal;

            global::UnityEngine.Vector3 position2 = ((global::UnityEngine.Component)(this)).transform.position;

            position2.z = num2;

            ((global::UnityEngine.Component)(this)).transform.position = position2;
        }

        public virtual void Main()
        {
        }
    }
