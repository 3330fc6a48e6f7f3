using UnityEngine;

/// <summary>
/// One-way platform: its collider is a trigger, so the hero passes through, until SetCollider
/// makes it solid.
/// </summary>
public class Platform : MonoBehaviour {

	public bool IsColliderActive(){
		return !GetComponent<SphereCollider> ().isTrigger;
	}

	public void SetCollider(){
		GetComponent<SphereCollider> ().isTrigger = false;
	}
}
