/*
 * Keeps two flags telling whether this object is touching a Criminal or CriminalCrit collider, set
 * on 2D collision enter and cleared on exit.
 */
using UnityEngine;

public class HitCheck : MonoBehaviour {

	public bool hitted;
	public bool hitCrit;

	void Start () {
		hitted = false;
		hitCrit = false;
	}
	
	void Update () {
	}

	void OnCollisionEnter2D (Collision2D collision) {
		if (collision.gameObject.tag == "CriminalCrit") {
			hitCrit = true;
		} 
		
		if (collision.gameObject.tag == "Criminal") {
			hitted = true;
		}
	}

	void OnCollisionExit2D (Collision2D collision) {
		if (collision.gameObject.tag == "CriminalCrit") {
			hitCrit = false;
		}

		if (collision.gameObject.tag == "Criminal") {
			hitted = false;
		}
	}
}
