/*
 * Runs a timed shooting round on a UI canvas. While the round is live, each frame sweeps a
 * crosshair between two points, shrinks the Criminal and CriminalCrit images, and drifts them
 * toward the center. Clicks are scored against flags read from the crosshair's HitCheck component.
 * A body hit, a crit hit, the sixth miss or the scale running out ends the round; each ending dims
 * everything and spawns a result label plus a button that passes a scenario name to
 * NovelSingleton.StatusManager.callJoker. The dead flag stops the motion, and the Criminal's
 * interactable flag records that an ending is already shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Novel;

public class Shooting : MonoBehaviour {

	private const float limitSpeed = 1.0f;
	private const float scalingLimit = 0.1f;
	/// <summary>
	/// obj holds whatever addPrefab created last, so the lines after each addPrefab call configure
	/// that new instance.
	/// </summary>
	GameObject aim, crossHair, criminal, criminalCrit, obj, bulletGO;

	public bool dead;
	/// <summary>
	/// Direction flags: the first sweep goes left to right, and they swap each time a sweep's
	/// parameter passes limitSpeed.
	/// </summary>
	bool maxLeft = true, maxRight = false;
	/// <summary>
	/// speed and speed2 are the Lerp parameters of the two sweep directions; Update parks the idle
	/// one at exactly scalingLimit and tests it with == to tell which sweep is running.
	/// </summary>
	public float speed, speed2, scaling, scalingSpeed, posY;
	public int bullet;
	Vector2 leftEnd, rightEnd, center;
	HitCheck hitCheck;

	// Use this for initialization
	private void Start () {
		dead = false;
		speed = scalingLimit;
		speed2 = scalingLimit;
		posY = 40;

		scaling = 1;
		scalingSpeed = scalingLimit;
		bullet = 6;

		// Each sweep restarts at t = 0.1, so the crosshair starts at x = -67 + 0.1 × 134 = -53.6,
		// not at the end point.
		leftEnd = new Vector2 (-67, -110);
		rightEnd = new Vector2 (67, -110);

		center = new Vector2 (0, 0);

		crossHair = GameObject.FindWithTag ("Crosshair");
		criminal = GameObject.FindWithTag ("Criminal");
		criminalCrit = GameObject.FindWithTag ("CriminalCrit");

		hitCheck = crossHair.GetComponent<HitCheck> ();

		addPrefab ("LifeCount");
		obj.transform.localPosition = new Vector3 (-294, 184, 0);
		bulletGO = GameObject.FindWithTag ("LifeCount");
		bulletGO.GetComponent<Text> ().text = ": " + bullet;
    }

	// Update is called once per frame
	private void Update () {

		if (!dead) {

			if (!maxRight) {
				speed = speed + Time.deltaTime;
				speed2 = scalingLimit;
			} else if (!maxLeft) {
				speed2 = speed2 + Time.deltaTime;
				speed = scalingLimit;
			}

			// Lerp clamps t above 1, so the crosshair rests at the far end on the frame the
			// parameter passes 1, roughly 0.9 s after the sweep began.
			if (speed2 == scalingLimit) {
				moveAim (leftEnd, rightEnd, speed);
				if (speed > limitSpeed) {
					maxRight = true;
					maxLeft = false;
				}
			} 

			if (speed == scalingLimit) {
				moveAim (rightEnd, leftEnd, speed2);
				if (speed2 > limitSpeed) {
					maxLeft = true;
					maxRight = false;
				}
			} 

			// At 0.1 per second the scale falls from 1 to 0.1 in about 9 s; reaching it ends the
			// round as a timeout.
			scaling = scaling - scalingSpeed * Time.deltaTime;
			if (scaling > scalingLimit) {
				criminal.GetComponent<RectTransform> ().localScale = new Vector3 (scaling, scaling, 1);
				if (GameObject.FindWithTag ("CriminalCrit"))
					criminalCrit.GetComponent<RectTransform> ().localScale = new Vector3 (scaling, scaling, 1);
			} else {
				dead = true;
			}

			// The test reads the world y, but the move is in local space. Both images step toward
			// center at 40 units per second, and the crit image is placed from the criminal's
			// position so it follows it.
			if (criminal.GetComponent<RectTransform> ().position.y < 0) {
				criminalCrit.GetComponent<RectTransform> ().localPosition = Vector2.MoveTowards (criminal.GetComponent<RectTransform>().localPosition, center, Time.deltaTime * posY);
				criminal.GetComponent<RectTransform> ().localPosition = Vector2.MoveTowards (criminal.GetComponent<RectTransform>().localPosition, center, Time.deltaTime * posY);
			}

			// The guard matters because FindWithTag no longer finds the crit image once it has
			// been destroyed.
			if (GameObject.FindWithTag ("CriminalCrit")) {
				if (criminalCrit.GetComponent<RectTransform> ().position.y == 0) {
					Destroy (GameObject.FindWithTag ("CriminalCrit"));
				}
			}
		}

		if (Input.GetMouseButtonDown (0)) {
			// Clicks count only while a target is still interactable, so they are ignored after an
			// ending. A body hit is checked before a crit hit.
			if (GameObject.FindWithTag ("Criminal").GetComponent<CanvasGroup> ().interactable || (GameObject.FindWithTag ("CriminalCrit") && GameObject.FindWithTag ("CriminalCrit").GetComponent<CanvasGroup> ().interactable)) {
				if (hitCheck.hitted) {
					if (GameObject.FindWithTag ("Criminal").GetComponent<CanvasGroup> ().interactable) {
						successFunction ();
						dead = true;
					}
				} else if (hitCheck.hitCrit) {
					if (GameObject.FindWithTag ("CriminalCrit").GetComponent<CanvasGroup> ().interactable) {
						deadFunction ();
						dead = true;
					}
				} else {
					bullet--;
				}

				// Starting from six, the sixth miss spends the last bullet and ends the round.
				if (bullet == 0)
					dead = true;
			}
		}

		bulletGO = GameObject.FindWithTag ("LifeCount");
		bulletGO.GetComponent<Text> ().text = ": " + bullet;
		// Every ending function clears Criminal's interactable before dead is set, so this shows
		// the failure only for a timeout or an empty magazine, and only once.
		if (dead == true && GameObject.FindWithTag ("Criminal").GetComponent<CanvasGroup> ().interactable) {
			failFunction ();
		}
	}

	void moveAim(Vector2 a, Vector2 b, float speed){

		aim = GameObject.FindWithTag ("Crosshair");
		aim.GetComponent<Transform> ().localPosition = Vector2.Lerp (a, b, speed);

	}

	void failFunction(){

		GameObject.FindWithTag ("Criminal").GetComponent<CanvasGroup> ().alpha = 0.5f;
		GameObject.FindWithTag ("Criminal").GetComponent<CanvasGroup> ().interactable = false;

		if (GameObject.FindWithTag ("CriminalCrit")) {
			GameObject.FindWithTag ("CriminalCrit").GetComponent<CanvasGroup> ().alpha = 0.5f;
			GameObject.FindWithTag ("CriminalCrit").GetComponent<CanvasGroup> ().interactable = false;
		}

		GameObject.FindWithTag ("Crosshair").GetComponent<CanvasGroup> ().alpha = 0.5f;
		GameObject.FindWithTag ("Crosshair").GetComponent<CanvasGroup> ().interactable = false;

		addPrefab ("Fail");
		obj.transform.localPosition = new Vector3 (0, 84, 0);
		obj.GetComponent<Text> ().text = "Failed\nYou can't shoot the Suspect";
		addPrefab ("ChangeScene");
		obj.transform.localPosition = new Vector3 (0, 0, 0);
		obj.transform.GetComponent<Button> ().onClick.AddListener (() => {
			fail ();
		});

	}

	void successFunction(){

		GameObject.FindWithTag ("Criminal").GetComponent<CanvasGroup> ().alpha = 0.5f;
		GameObject.FindWithTag ("Criminal").GetComponent<CanvasGroup> ().interactable = false;

		if (GameObject.FindWithTag ("CriminalCrit")) {
			GameObject.FindWithTag ("CriminalCrit").GetComponent<CanvasGroup> ().alpha = 0.5f;
			GameObject.FindWithTag ("CriminalCrit").GetComponent<CanvasGroup> ().interactable = false;
		}

		GameObject.FindWithTag ("Crosshair").GetComponent<CanvasGroup> ().alpha = 0.5f;
		GameObject.FindWithTag ("Crosshair").GetComponent<CanvasGroup> ().interactable = false;

		addPrefab ("Fail");
		obj.transform.localPosition = new Vector3 (0, 84, 0);
		obj.GetComponent<Text> ().text = "Success\nYou caught the Suspect";
		addPrefab ("ChangeScene");
		obj.transform.localPosition = new Vector3 (0, 0, 0);
		obj.transform.GetComponent<Button> ().onClick.AddListener (() => {
			success ();
		});

	}

	/// <summary>
	/// Reached only after the click handler has already read CriminalCrit's CanvasGroup, so it dims
	/// that image without the existence check used elsewhere.
	/// </summary>
	void deadFunction(){

		GameObject.FindWithTag ("Criminal").GetComponent<CanvasGroup> ().alpha = 0.5f;
		GameObject.FindWithTag ("Criminal").GetComponent<CanvasGroup> ().interactable = false;

		GameObject.FindWithTag ("CriminalCrit").GetComponent<CanvasGroup> ().alpha = 0.5f;
		GameObject.FindWithTag ("CriminalCrit").GetComponent<CanvasGroup> ().interactable = false;
		GameObject.FindWithTag ("Crosshair").GetComponent<CanvasGroup> ().alpha = 0.5f;
		GameObject.FindWithTag ("Crosshair").GetComponent<CanvasGroup> ().interactable = false;

		addPrefab ("Fail");
		obj.transform.localPosition = new Vector3 (0, 84, 0);
		obj.GetComponent<Text> ().text = "Failed\nYou kill the Suspect";
		addPrefab ("ChangeScene");
		obj.transform.localPosition = new Vector3 (0, 0, 0);
		obj.transform.GetComponent<Button> ().onClick.AddListener (() => {
			deadCriminal ();
		});

	}

	void success(){
        // The button callbacks differ only in the scenario name passed here.
        NovelSingleton.StatusManager.callJoker ("wide/shootSuccess", string.Empty);
	}

	void fail(){
        NovelSingleton.StatusManager.callJoker ("wide/shootFail", string.Empty);
	}

	void deadCriminal(){
        NovelSingleton.StatusManager.callJoker ("wide/deadCriminal", string.Empty);
	}

	/// <summary>
	/// Resets the scale after parenting because SetParent keeps the world transform by default,
	/// which can leave a non-unit local scale.
	/// </summary>
	void addPrefab(string filename) {
		obj = (GameObject)Instantiate (Resources.Load("novel/data/prefab/" + filename));
		obj.transform.SetParent (transform);
		obj.transform.localScale = new Vector3 (1, 1, 1);
	}

}
