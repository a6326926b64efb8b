using UnityEngine;

/// <summary>
/// Persists across scene loads and covers the screen with a texture while a scene loads.
/// </summary>
public class LoadingScreen : MonoBehaviour {

	public Texture loadingTexture;
	bool loading = true;
	// Use this for initialization
	void Awake () {
		// Without this the cover would be destroyed by the very load it should hide.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.isLoadingLevel)
		{
			loading=true;
		}
		else
		{
			loading=false;
		}
	}

	void OnGUI()
	{
		if(loading)
		{  
			// OnGUI draws over everything, stretching the texture to the whole screen.
			GUI.DrawTexture(new Rect(0f,0f,Screen.width, Screen.height),loadingTexture,ScaleMode.StretchToFill);
		}
	}
}
