using UnityEngine;

public class SkyBoxManager : MonoBehaviour {


	/// <summary>
	/// Skybox materials exposed for the inspector. Nothing here reads them.
	/// </summary>
	public Material[] skyBoxMat;
	// Use this for initialization
	void Start () {
		
	}


}
