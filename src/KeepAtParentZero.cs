using UnityEngine;

public class KeepAtParentZero : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Sets the local position and rotation every frame, so the object always sits on its
		// parent's origin.
		transform.localPosition = Vector3.zero;

		transform.localRotation = Quaternion.Euler(Vector3.zero);
	}
}
