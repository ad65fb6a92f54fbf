/*
 * Writes the player's total star count into this object's Text once, at Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextCurrentStars : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Text>().text = string.Empty + GameProgress.TotalStars;
	}
}
