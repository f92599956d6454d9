using UnityEngine;

/// <summary>
/// Editor tool that scatters random wall sprites along the level; removed when play starts.
/// </summary>
public class WallTexturesScript : MonoBehaviour
{

	public Sprite wallTexture1;
	public Sprite wallTexture2;

	void Start ()
	{
		//destroy immediately
		Destroy (GetComponent<WallTexturesScript> ());
	}

	public void RemoveMeNow ()
	{
		// Immediate removal is needed in the editor, where Destroy waits for a frame that never
		// comes outside play.
		DestroyImmediate (GetComponent<WallTexturesScript> ());
	}

	public void CreateWallTexturesNow ()
	{
		//get the container parent

		GameObject parentGameObject = GameObject.Find ("All Wall Textures");
		// Reuses an existing container so repeated runs collect under one parent.
		if (parentGameObject == null) {
			parentGameObject = new GameObject ();
			parentGameObject.name = "All Wall Textures";
			parentGameObject.transform.position = Vector3.zero;
		}



		//get the length of stage here
		float lengthOfStage = 0;
		// Refresh first so lengthOfStage reflects the current level; this throws if no City Level
		// Creator object exists.
		GameObject.Find ("City Level Creator").GetComponent<LevelCreatorScript> ().RefreshLastGameObject ();
		lengthOfStage = GameObject.Find ("City Level Creator").GetComponent<LevelCreatorScript> ().lengthOfStage;

		//this is the number of WallTextures that we need to add to fill the level 
		//here we have divided it by 10 to fill 1 WallTexture at a time in a defined regular space
		//this amount will not be exact as we are dividing in integers, but we will take WallPositionScript over this and
		//will change the X position of the WallTextures later on so that they exactly end where the level ends
		int numberOfWallTexturesNeeded = (int)lengthOfStage / 10;

		for (int i = 0; i < numberOfWallTexturesNeeded; i++) {
			GameObject go = new GameObject ();
			go.name = "Wall Texture";

			go.AddComponent<SpriteRenderer> ();
			go.GetComponent<SpriteRenderer> ().sortingLayerName = "Player";
			go.GetComponent<SpriteRenderer> ().sortingOrder = 2;

			//take the x distance between each interval of wallTextures to be 10 to leave space for more characters
			float xOfCurrentWallTexture = 10 * i;
			float yOfCurrentWallTexture = 0;
			float zOfCurrentWallTexture = 0;
			Vector3 newPosition = new Vector3 (xOfCurrentWallTexture, yOfCurrentWallTexture, zOfCurrentWallTexture);
			go.transform.position = newPosition;

			// Each axis is scaled separately, so textures stretch unevenly between half and double
			// size.
			go.transform.localScale = new Vector3 (Random.Range (0.5f, 2), Random.Range (0.5f, 2), Random.Range (0.5f, 2));

			//inside the switch randomly select a wallTexture from a list of wallTextures assigned by designer
			//here we have taken 2 but there can be n textures
			int textureNumber = Random.Range (0, 2);
			switch (textureNumber) {
				
			case 0:
				//first wall texture
				go.GetComponent<SpriteRenderer> ().sprite = wallTexture1;
				break;

			case 1:
				//second wall texture
				go.GetComponent<SpriteRenderer> ().sprite = wallTexture2;
				break;


			default:
				//if none found, default to wallTexture1
				go.GetComponent<SpriteRenderer> ().sprite = wallTexture1;
				break;

			}

			//finally add this newly added wallTexture in the parentGameObject
			go.transform.SetParent (parentGameObject.transform);

			//add the WallTexturePositionScript
			go.AddComponent<WallTexturePositionScript> ();
		}

	}

}
