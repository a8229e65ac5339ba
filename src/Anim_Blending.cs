/*
 * Drives legacy Animation clips from player input. Locomotion clips loop on the base layer and are
 * re-chosen every frame, while attack, defend and jump play once on layer 1 above them.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Anim_Blending : MonoBehaviour {
	
	public Anim_Blending()
	{
	
	}
	void Start () {
		animation.wrapMode = WrapMode.Loop;
		
		animation["Attack"].wrapMode = WrapMode.Once;
		animation["Defend"].wrapMode = WrapMode.Once;
		animation["Jump"].wrapMode = WrapMode.Once;
		
		// Layer 1 takes weight before layer 0, so a one-shot action covers the locomotion clip
		// until it finishes.
		animation["Attack"].layer = 1;
		animation["Defend"].layer = 1;
		animation["Jump"].layer = 1;
		
		animation.Stop();
		
	}
	// Update is called once per frame
	void Update () {
		
		// Vertical is tested first, so forward or back wins over sideways; values within 0.1 of
		// zero fall through to Idle.
		if (Input.GetAxis("Vertical") > 0.1f) {
			animation.CrossFade("Run");
		} else if (Input.GetAxis("Vertical") < -0.1f) {
			animation.CrossFade("Backstep");
		} else if (Input.GetAxis("Horizontal") > 0.1f) {
			animation.CrossFade("StepRight");
		} else if (Input.GetAxis("Horizontal") < -0.1f) {
			animation.CrossFade("StepLeft");
		} else {
			animation.CrossFade("Idle");
		}
		
		if (Input.GetButtonDown("Fire1")) {
			animation.CrossFade("Attack");
		}
		if (Input.GetButtonDown("Fire2")) {
			animation.CrossFade("Defend");
		}
		if (Input.GetButtonDown("Jump")) {
			animation.CrossFade("Jump");
		}
	}
}
