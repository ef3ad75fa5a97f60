/*
 * Downloads a texture from a URL and reports it through OnLoad, passing null when the download
 * fails; Create builds the loader on its own GameObject.
 */
using System;
using UnityEngine;
using System.Collections;

public class WWWTextureLoader : MonoBehaviour {

	string _url;	
	/// <summary>
	/// The empty default handler lets OnLoad be raised when there are no subscribers.
	/// </summary>
	public event Action<Texture2D> OnLoad = delegate(Texture2D obj) {};
	
	public static WWWTextureLoader Create() {
		GameObject loaderObj = new GameObject ("WWWTextureLoader");
		WWWTextureLoader loader = loaderObj.AddComponent<WWWTextureLoader> ();
			
		return loader;
	}
	
	public void LoadTexture(string url) {
		_url = url;
		StartCoroutine(LoadCoroutine());
	}
	
	private IEnumerator LoadCoroutine() {
		WWW www = new WWW(_url);
		yield return www;
		
		if(www.error == null) {
			OnLoad(www.texture);
		} else {
			OnLoad(null);
		}
		www.Dispose();
	}
}
