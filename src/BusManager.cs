/*
 * Sets up the driving scene for the bus stored in PlayerPrefs: applies the texture set chosen by
 * UserPref, activates the matching child bus and points the vehicle camera, minimap and compass at
 * it. Start runs these steps in order because every step after EnableSelectedBus reads activeBus.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using EVP;

public class BusManager : MonoBehaviour {

	public Texture[] busTextures;
	GameObject activeBus;
	public VehicleCameraController vehicleCameraController;
	public bl_MiniMap biMiniMap;
	public bl_MMCompass biMMCompass;

	void Start () {
		// UserPref picks one texture column. Key index k gives busTextures[k], [k+3], [k+6] to
		// buses 1..3, e.g. "DORMENO" gives 1, 4 and 7. An unknown key leaves the textures as they are.
		SetBusTextures (PlayerPrefs.GetString("UserPref",string.Empty));
		EnableSelectedBus (PlayerPrefs.GetInt ("BusId", 0));
		SetCameraTarget (activeBus.transform);
		SetMapTarget ();
		SetTargetSpot ();
	}

	void SetBusTextures (string _userPref) {

		switch (_userPref) {

		case "SYTARA":
			transform.GetChild (0).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [0];
			transform.GetChild (1).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [3];
			transform.GetChild (2).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [6];
			break;

		case "DORMENO":
			transform.GetChild (0).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [1];
			transform.GetChild (1).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [4];
			transform.GetChild (2).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [7];
			break;

		case "NORSAZA":
			transform.GetChild (0).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [2];
			transform.GetChild (1).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [5];
			transform.GetChild (2).GetComponent<MeshRenderer> ().material.mainTexture = busTextures [8];
			break;
		}
	}

	void EnableSelectedBus (int _busId) {
		
		// BusId is 1-based, so bus 2 is child index 1.
		activeBus = transform.GetChild (_busId - 1).gameObject;
		activeBus.SetActive (true);		
	}

	void SetCameraTarget (Transform _transform) {
		vehicleCameraController.target = _transform;
	}

	void SetMapTarget () {

		biMiniMap.m_Target = activeBus;
		biMMCompass.Target = activeBus.transform;
	}

	void SetTargetSpot () {

		// Moves this object's last child under the active bus so that it follows the bus. This
		// needs activeBus to be set, and afterwards that child no longer counts among this
		// object's children.
		transform.GetChild (transform.childCount - 1).parent = activeBus.transform;
	}
}
