using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays the level out for the graphics level: keeps a hidden copy of every fish and decor item as
/// the level first had it, and puts back, under its own name and at its first place, what is gone.
/// </summary>
public class GameSpace4 : MonoBehaviour {
	List<GameObject> kept;
	List<GameObject> inLevel;

	public void Start () {
		if (kept == null) {
			kept = new List<GameObject>();
			inLevel = new List<GameObject>();
			foreach (string tag in new string[] { "Enemy", "decor" }) {
				foreach (GameObject item in GameObject.FindGameObjectsWithTag(tag)) {
					GameObject copy = Instantiate(item);
					copy.name = item.name;
					copy.SetActive(false);
					kept.Add(copy);
					inLevel.Add(item);
				}
			}
		}
		InitiateObj(1);
	}

	// Kind 1 puts back fish and, while Graphics is above 0, decor; kind 2 the fish alone. At Graphics 0
	// the decor goes.
	public void InitiateObj (int kind) {
		for (int i = 0; i < kept.Count; i++) {
			bool fish = kept[i].tag == "Enemy";
			if (!fish && Global.Graphics == 0) {
				Destroy(inLevel[i]);
			} else if (inLevel[i] == null && (fish || kind == 1)) {
				inLevel[i] = Instantiate(kept[i]);
				inLevel[i].name = kept[i].name;
				inLevel[i].SetActive(true);
			}
		}
	}

	// The respawn: the fish still in the level go, so every fish starts calm at its first place.
	public void Set (int kind) {
		for (int i = 0; i < kept.Count; i++) {
			if (kept[i].tag == "Enemy") {
				Destroy(inLevel[i]);
			}
		}
		InitiateObj(kind);
	}
}
