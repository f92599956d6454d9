using UnityEngine;

/// <summary>
/// A level trophy: on player contact it shows burst particles, hides itself and records a one-time
/// pickup in PlayerPrefs.
/// </summary>
public class TrophyScript : MonoBehaviour
{

	public GameObject backgroundPartcile;
	public GameObject trophyCollectedPartcile;

	public enum NUMBER
	{
		ONE,
		TWO,
		THREE,
		FOUR,
		FIVE
	}

	public NUMBER number;

	private MainCamPlayScreen mcps;
	private int trophyNumber;
	private string levelName;
	private int levelNumber;

	void Start ()
	{

		//add particles
		AddParticles ();

		//just after 2 seconds as Engine first fills the GameObjects
		Invoke ("GetTrophyNumberAndLevelDetails", 2f);

		//set the Collider as a trigger
		GetComponent<BoxCollider2D> ().isTrigger = true;

		//get the mcps
		mcps = Camera.main.GetComponent<MainCamPlayScreen> ();

	}

	void OnTriggerEnter2D (Collider2D other)
	{
		//if the player comes in contact, destroy this trophy and tell the MCPS
		if (other.gameObject.tag == "Player") {
			
			//first enable the trophy collected particle and disable the background ones
			transform.GetChild (1).gameObject.SetActive (true);
			transform.GetChild (0).gameObject.SetActive (false);
			//disable the sprite renderer and collider
			GetComponent<SpriteRenderer> ().enabled = false;
			GetComponent<BoxCollider2D> ().enabled = false;

			//Inform the MCPS that the trophy was collected
			mcps.TrophyWasCollected ();

			//save the trophies won
			if (PlayerPrefs.GetInt (levelName + "" + levelNumber + "Trophy" + trophyNumber, 0) == 0) {
				//save the difference in trophies
				int trophiesWon = PlayerPrefs.GetInt ("" + levelName + "WonTrophies", 0);
				trophiesWon += 1;
				PlayerPrefs.SetInt ("" + levelName + "WonTrophies", trophiesWon);

				//save the trophy won
				PlayerPrefs.SetInt (levelName + "" + levelNumber + "Trophy" + trophyNumber, 1);
			} else {
				Debug.Log ("trophy already collected");
			}
		}
	}

	private void AddParticles ()
	{
		//background particle
		GameObject go = Instantiate (backgroundPartcile, transform.position, Quaternion.identity);
		// Parented before the local offset so that 0.3 is measured from the trophy.
		go.transform.SetParent (transform);

		//raise it a little
		go.transform.localPosition = new Vector3 (go.transform.localPosition.x, go.transform.localPosition.y + 0.3f, go.transform.localPosition.z);

		//trophy collected particle
		GameObject go1 = Instantiate (trophyCollectedPartcile, transform.position, Quaternion.identity);

		//disable trophy collected partice
		go1.SetActive (false);

		go1.transform.SetParent (transform);
	}

	//called when wall says to enable the trophies
	public void EnableMeForCheckPoint ()
	{
		//first destroy the children
		Destroy (transform.GetChild (0).gameObject);
		Destroy (transform.GetChild (1).gameObject);

		//enable the Sprite Renderer and BoxCollider
		GetComponent<SpriteRenderer> ().enabled = true;
		GetComponent<BoxCollider2D> ().enabled = true;

		//then add new particles
		AddParticles ();
	}

	//get trophy number according to enum
	private void GetTrophyNumberAndLevelDetails ()
	{
		levelName = mcps.levelName;
		levelNumber = mcps.levelNumber;

		switch (number) {
		case NUMBER.ONE:
			trophyNumber = 1;
			break;

		case NUMBER.TWO:
			trophyNumber = 2;
			break;

		case NUMBER.THREE:
			trophyNumber = 3;
			break;

		case NUMBER.FOUR:
			trophyNumber = 4;
			break;

		case NUMBER.FIVE:
			trophyNumber = 5;
			break;

		// Trophy number stays 0 if the enum gains a value not handled here.
		default:
			break;
		}
	}


}
