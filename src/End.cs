/*
 * Scrolls the credits upward until they reach the mirror of their starting height, then removes
 * the background and credits and shows an end panel whose button returns to the title through the
 * novel status manager.
 */
using UnityEngine;

public class End : MonoBehaviour {
    GameObject credit;
    GameObject obj;

    public float speed;

    private Vector2 target;
    bool ending;

    void Start() {
        credit = GameObject.FindWithTag("Credit");
        // The target is the start y mirrored: credits starting at y = -900 stop at y = 900, and a
        // start above zero ends at once.
        target = new Vector2(0, -credit.GetComponent<RectTransform>().localPosition.y);
        ending = false;
    }
	
	// Update is called once per frame
	void Update () {
        if(GameObject.FindWithTag("Credit")) {
            if (ending == false) {
                if (credit.GetComponent<RectTransform>().localPosition.y < target.y) {
                    credit.GetComponent<RectTransform>().localPosition = Vector2.MoveTowards(credit.GetComponent<RectTransform>().localPosition, target, Time.deltaTime * speed);
                } else {
                    Destroy(GameObject.FindWithTag("Background1"));
                    ending = true;
                }
            }
            if (ending == true) {
                // Destroy takes effect at the end of the frame, so the next frame finds no Credit
                // and lastFunction runs only once.
                Destroy (GameObject.FindWithTag ("Credit"));
                lastFunction();
            }
        }
	}

    void lastFunction() {
        addPrefab ("End");
        obj.transform.localPosition = new Vector3 (0, 0, 0);
		addPrefab ("ChangeScene");
		obj.transform.localPosition = new Vector3 (0, 0, 0);
		obj.transform.GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (() => {
			starting();
		});
    }

	void starting() {
		Novel.NovelSingleton.StatusManager.callJoker ("wide/title", string.Empty);
	}

	void addPrefab (string filename) {
		obj = (GameObject)Instantiate (Resources.Load("novel/data/prefab/" + filename));
		obj.transform.SetParent (transform);
		obj.transform.localScale = new Vector3 (1, 1, 1);
	}
}
