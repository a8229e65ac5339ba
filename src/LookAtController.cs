/*
 * Each frame aims the Animator's look-at at obj's position with full weight, and while key 1 or 2
 * is held switches to the idle or run state.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LookAtController : MonoBehaviour {
	
	public Animator animator;
	public Transform obj;
	public LookAtController()
	{
	
	}
	void Start() {
		animator = gameObject.GetComponent(typeof(Animator)) as Animator;
	}
	void Update() {
			animator.SetLookAtWeight(1);
			animator.SetLookAtPosition(obj.position);
		if (Input.GetKey(KeyCode.Alpha1))
			animator.Play("player-vip-idle");
		if (Input.GetKey(KeyCode.Alpha2))
			animator.Play("player-vip-run");
	}
}
