/*
 * Implementers give out a Vector3 target point through the single GetTarget method.
 */
using UnityEngine;

public interface ITargetable {
	Vector3 GetTarget();
}
