/*
 * Runs a find-the-clue round on a UI canvas: a text is typed out letter by letter, and each mouse
 * click costs a life half a second later unless a correct button handled it. Running out of lives
 * shows a fail screen. clickedFunction swaps in the second background and a blood button, and
 * bloodFunction ends the round with a success button. The flags right and right2 carry state
 * between these handlers and the delayed lifes coroutine.
 */
using UnityEngine;
using System.Collections;

public class ClickObject : MonoBehaviour
{
	/// <summary>
	/// Seconds between typed characters; a frame longer than this still adds only one character.
	/// </summary>
	const float wait_time = 0.05f;
	const float interlude_time = 2.0f;

	string typeWriterText = string.Empty;
	GameObject obj;
	GameObject lifeGO;
	float waitTimer;
	public string text;
	int currentIndex;
	/// <summary>
	/// Each false flag costs one life per click in lifes; right turns true in clickedFunction and
	/// stays so, while right2 is cleared by a click made when neither SampahTutup nor Blood exists
	/// and restored in bloodFunction.
	/// </summary>
	bool right;
	bool right2;
	bool writerDone;
	bool dead;
	bool clicked;
	public int life;
	int triggerWait;

	void Start ()
	{
		right = false;
		right2 = true;
		writerDone = true;
		clicked = false;
		addPrefab ("TypeWriterText");
		obj.transform.localPosition = new Vector3 (0, 172, 0);
		addPrefab ("LifeCount");
		obj.transform.localPosition = new Vector3 (-294, 184, 0);
		lifeGO = GameObject.FindWithTag ("LifeCount");
		lifeGO.GetComponent<UnityEngine.UI.Text> ().text = ": " + life;
	}
	
	void Update ()
	{

		waitTimer += Time.deltaTime;
		if (waitTimer > wait_time && currentIndex < text.Length) {
			typeWriterText += text [currentIndex];
			waitTimer = 0;
			currentIndex += 1;
			triggerWait = currentIndex;
			GameObject.FindWithTag ("TypeWriter").GetComponent<UnityEngine.UI.Text> ().text = typeWriterText;
		}
		// waitTimer is reset with each character, so this passes only 2 s after the last one is
		// typed, and then the text is removed.
		if (waitTimer > interlude_time) {
			Destroy (GameObject.FindWithTag ("TypeWriter"));
		} 

		if (Input.GetMouseButtonDown (0)) {
			StartCoroutine (lifes ());
			if (GameObject.FindWithTag ("SampahTutup") == false && GameObject.FindWithTag ("Blood") == false) {
				right2 = false;
			}
			clicked = true;
		} else {
			clicked = false;
		} 
			

		// Looked up again each frame because clickedFunction destroys and recreates the LifeCount
		// object.
		lifeGO = GameObject.FindWithTag ("LifeCount");
		lifeGO.GetComponent<UnityEngine.UI.Text> ().text = ": " + life;

		if (dead == true) {
			if (GameObject.FindWithTag ("SampahTutup")) {
				GameObject.FindWithTag ("Background1").GetComponent<CanvasGroup> ().alpha = 0.5f;
				GameObject.FindWithTag ("Background1").GetComponent<CanvasGroup> ().interactable = false;
			} else {
				GameObject.FindWithTag ("Background2").GetComponent<CanvasGroup> ().alpha = 0.5f;
				GameObject.FindWithTag ("Background2").GetComponent<CanvasGroup> ().interactable = false;
			}
			failFunction ();
			// Cleared so the fail screen is built only once per death.
			dead = false;
		}
	}

    IEnumerator lifes() {
        // The delay lets a button handler fired by the same click set right or right2 before they
        // are checked; with life 3, a stray click before clickedFunction leaves 2.
        yield return new WaitForSeconds(0.5f);
		if (right == false) {
			life -= 1;
		}
		if (right2 == false) {
			life -= 1;
		}
		// Checked once the deduction has landed, so a right click is never charged and the click
		// that takes the last life fails the round.
		if (life == 0) {
			dead = true;
		}
	}

	IEnumerator trigger() {
		yield return new WaitForSeconds (1.0f);
		Destroy (GameObject.FindWithTag ("SampahTutup"));
	}

	public void clickedFunction() {
		right = true;
		Destroy (GameObject.FindWithTag ("Life"));
		Destroy (GameObject.FindWithTag ("LifeCount"));
		Destroy (GameObject.FindWithTag ("Background1"));
		addPrefab("Background2");
		addPrefab("Life");
		obj.transform.localPosition =  new Vector3 (-356, 184, 0);
		addPrefab("LifeCount");
		obj.transform.localPosition =  new Vector3 (-294, 184, 0);
		obj.GetComponent<UnityEngine.UI.Text> ().text = ": " + life;
		StartCoroutine (trigger ());
		bloodButton ();
	}

	void bloodButton() {
		addPrefab ("BloodButton");
		obj.transform.localPosition = new Vector3 (164.3f, -43.7f, 0);
		obj.transform.GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (() => {
			bloodFunction ();
		});
	}

	void bloodFunction() {
		right2 = true;
		GameObject.FindWithTag ("Background2").GetComponent<CanvasGroup> ().alpha = 0.5f;
		GameObject.FindWithTag ("Background2").GetComponent<CanvasGroup> ().interactable = false;
		addPrefab ("Found");
		obj.transform.localPosition = new Vector3 (0, 131, 0);
		addPrefab ("Blood");
		addPrefab ("ChangeScene");
		obj.transform.localPosition = new Vector3 (0, 0, 0);
		obj.transform.GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (() => {
			success();
		});
	}

	void failFunction() {
		addPrefab ("Fail");
		obj.transform.localPosition = new Vector3 (0, 131, 0);
		addPrefab ("ChangeScene");
		obj.transform.localPosition = new Vector3 (0, 0, 0);
		obj.transform.GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (() => {
			fail();
		});
	}
		
	void success() {
		Novel.NovelSingleton.StatusManager.callJoker ("wide/searchSuccess", string.Empty);
	}
	void fail() {
		Novel.NovelSingleton.StatusManager.callJoker ("wide/searchFail", string.Empty);
	}

	void addPrefab(string filename) {
		// Loads by name from the Resources prefab folder, parents under this object and resets the
		// scale, which SetParent would otherwise adjust to keep the world size; the caller must
		// position obj before the next call replaces it.
		obj = (GameObject)Instantiate (Resources.Load("novel/data/prefab/" + filename));
		obj.transform.SetParent (transform);
		obj.transform.localScale = new Vector3 (1, 1, 1);
	}
}
