/*
 * Reacts when an object named "arrow" enters this trigger on a fish. On the "1green" level, while
 * the "notice" preference is 0, it opens the shared congratulation window with the fish's picture
 * and name. Every hit then records the hit fish in Global, plays its "eat" clip if present or
 * "swim" otherwise, and may emit particles. It stops an ambient sound and plays one of two hit
 * sounds. Update removes this component, not its game object, once it rises above
 * Global.WaterLevel.
 */
using UnityEngine;
using UnityEngine.UI;


public class attacdetect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.y > Global.WaterLevel) {
			Destroy(this);
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "arrow") {

			if (Application.loadedLevelName == "1green" && PlayerPrefs.GetInt("notice") == 0) {
				string[] RU = new string[] { "ерша", "чебака", "карпа", "щуку", "арапайму" };
				string[] EN = new string[] { "ruff", "rudd", "carp", "pike", "arapaima"};
				string[] pics = new string[] { "ersh", "chebak", "carp", "shuka", "arap"};

				SharedWindows.wndCong2.SetActive(true);
				// The fish type comes from the grandparent's move.fishcost minus one, so a
				// fishcost of 1 selects the first entry of the pics, EN and RU arrays.
				GameObject.Find("img_congr").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/fish_pic/" + pics[(int)(transform.parent.transform.parent.GetComponent<move>().fishcost - 1)]);
				if (Global.LANGUAGE == 2) {
					GameObject.Find("ttl_wndCong").GetComponent<Text>().text = "Good job! You strike " + EN[(int)(transform.parent.transform.parent.GetComponent<move>().fishcost - 1)] + "!";
					GameObject.Find("ttl_wndCong2").GetComponent<Text>().text = "Now swim and take it quickly, before she left....";
				} else {
					GameObject.Find("ttl_wndCong").GetComponent<Text>().text = "Молодец! Ты попал в " + RU[(int)(transform.parent.transform.parent.GetComponent<move>().fishcost - 1)] + "!";
					GameObject.Find("ttl_wndCong2").GetComponent<Text>().text = "А теперь быстрее плыви и возьми ее, пока она не ушла....";
				}

			}
			
			Global.isEnemyCol = true;
			string tmpKilledEnemy = gameObject.transform.parent.gameObject.transform.parent.name;
			int IsAttackIdle = 0;
			foreach (AnimationState state in  transform.parent.GetComponent<Animation>()) {
				if (state.name == "eat") {
					transform.parent.GetComponent<Animation>().Play (state.name);
					IsAttackIdle = 1;
				}
			}
			if (IsAttackIdle == 0) {
				transform.parent.GetComponent<Animation>().Play("swim");
			}
			if (Global.blood == 0) {
				transform.GetChild(0).GetComponent<ParticleEmitter>().emit = true;
			}
			Global.KilledEnemy = tmpKilledEnemy;
			Global.KillTime  = Time.time;
			if (GameObject.Find("har").GetComponent<AudioSource>().isPlaying) {
				GameObject.Find("har").GetComponent<AudioSource>().Stop();
			}
			// Random.Range with integers excludes the upper bound, so values 51 to 99 (49 of 100)
			// play "diver" and 0 to 50 play "hlop".
			if (Random.Range(0, 100) > 50) {
				GameObject.Find("diver").GetComponent<AudioSource>().Play();
			} else {
				GameObject.Find("hlop").GetComponent<AudioSource>().Play();
			}
		}


	}
}
