using UnityEngine;


/// <summary>
/// Both Start and Update have empty bodies, so nothing runs on its own.
/// </summary>
public class ArchievementPref : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
