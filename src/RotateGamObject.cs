using UnityEngine;

public class RotateGamObject : MonoBehaviour {
	public float SpeedRotate ;
	Vector3 rotateVector;

	// Update is called once per frame
	void Update () {
		rotateVector.z = Time.deltaTime * SpeedRotate;
		transform.eulerAngles += rotateVector;
	}
}
