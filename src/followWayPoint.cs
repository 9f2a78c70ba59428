using UnityEngine;

/// <summary>
/// Moves the police car by its velocity hi; finishCollision sets hi to zero to stop it.
/// </summary>
public class followWayPoint : MonoBehaviour {
	
	public Vector3 hi;
	
	void Update () {
		transform.position += hi * Time.deltaTime;
	}
}
