using UnityEngine;

/// <summary>
/// Counts the match time and shows the defeat message.
/// </summary>
public class GameMaster : MonoBehaviour {

	public GameObject DeadMessage;
	float worldTime;

	// Update is called once per frame
	void Update () {
		worldTime += Time.deltaTime;
	}

	/// <summary>
	/// Seconds since this object started.
	/// </summary>
	public float WorldTime () {
		return worldTime;
	}

	public void DisplayDeadMessage (bool display) {
		DeadMessage.SetActive (display);
	}
}
