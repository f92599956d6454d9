/*
 * Nudges the object's local position one 0.1 step along x or y per call; Start removes the
 * component, so nudges must happen before it starts.
 */
using UnityEngine;

public class WallTexturePositionScript : MonoBehaviour
{

	private float offsetValue = 0.1f;

	void Start ()
	{
		//destroy immediately
		Destroy (GetComponent<WallTexturePositionScript> ());
	}

	public void XPlus ()
	{
		// Vector3 is a struct, so a copy is edited and written back.
		Vector3 curpos = transform.localPosition;
		curpos.x += offsetValue;
		transform.localPosition = curpos;
	}

	public void XMinus ()
	{
		Vector3 curpos = transform.localPosition;
		curpos.x -= offsetValue;
		transform.localPosition = curpos;
	}

	public void YPlus ()
	{
		Vector3 curpos = transform.localPosition;
		curpos.y += offsetValue;
		transform.localPosition = curpos;
	}

	public void YMinus ()
	{
		Vector3 curpos = transform.localPosition;
		curpos.y -= offsetValue;
		transform.localPosition = curpos;
	}

}
