using UnityEngine;

/// <summary>
/// Cross-fades the background: a copy of the current sprite fades out on top while this object
/// fades in with the new sprite.
/// </summary>
public class WS_Background : MonoBehaviour
{
	public Sprite city_bg;
	public Sprite forest_bg;
	public Sprite desert_bg;

	public void ChangeToCityOrMore ()
	{
		// fade current image
		//create a new gameobject
		GameObject go = new GameObject ();
		//add SpriteRenderer
		SpriteRenderer oldBackground = go.AddComponent<SpriteRenderer> ();
		//give it this sprite_renderer component
		oldBackground.sprite = gameObject.GetComponent<SpriteRenderer> ().sprite;
		//set its sorting order
		oldBackground.sortingOrder = 1;
		//add the FitSpriteToScreen Sprite
		go.AddComponent<FitSpriteToScreen> ();
		//add a image fader in it and fade it out
		go.AddComponent<ImageFader> ().isFadeIn = false;

		//change the cloned bg
		gameObject.GetComponent<SpriteRenderer> ().sprite = city_bg;
		// Alpha 0 first, so the new sprite starts hidden and only appears through the fade-in.
		gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
		// fade the cloned images
		gameObject.AddComponent<ImageFader> ().isFadeIn = true;
	}

	public void ChangeToForest ()
	{
		// fade current image
		//create a new gameobject
		GameObject go = new GameObject ();
		//add SpriteRenderer
		SpriteRenderer oldBackground = go.AddComponent<SpriteRenderer> ();
		//give it this sprite_renderer component
		oldBackground.sprite = gameObject.GetComponent<SpriteRenderer> ().sprite;
		//set its sorting order
		oldBackground.sortingOrder = 1;
		//add the FitSpriteToScreen Sprite
		go.AddComponent<FitSpriteToScreen> ();
		//add a image fader in it and fade it out
		go.AddComponent<ImageFader> ().isFadeIn = false;

		//change the cloned bg
		gameObject.GetComponent<SpriteRenderer> ().sprite = forest_bg;
		gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
		// fade the cloned images
		gameObject.AddComponent<ImageFader> ().isFadeIn = true;
	}

	public void ChangeToDesert ()
	{
		// fade current image
		//create a new gameobject
		GameObject go = new GameObject ();
		//add SpriteRenderer
		SpriteRenderer oldBackground = go.AddComponent<SpriteRenderer> ();
		//give it this sprite_renderer component
		oldBackground.sprite = gameObject.GetComponent<SpriteRenderer> ().sprite;
		//set its sorting order
		oldBackground.sortingOrder = 1;
		//add the FitSpriteToScreen Sprite
		go.AddComponent<FitSpriteToScreen> ();
		//add a image fader in it and fade it out
		go.AddComponent<ImageFader> ().isFadeIn = false;

		//change the cloned bg
		gameObject.GetComponent<SpriteRenderer> ().sprite = desert_bg;
		gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
		// fade the cloned images
		gameObject.AddComponent<ImageFader> ().isFadeIn = true;
	}

}
