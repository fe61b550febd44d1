/*
 * Spins the object every frame by _rotation degrees per second around world axes.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {

    public Vector3 _rotation;
	void Update () {
        transform.Rotate(_rotation*Time.deltaTime, Space.World);
	}

}
