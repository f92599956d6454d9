/*
 * Turns a stair piece into solid ground that shows the slope sprite taken from the
 * LevelCreatorScript on the "City Level Creator" object. The two conversions differ only in the
 * name they set, and RemoveMe then strips the converter itself.
 */
using UnityEngine;

public class ConvertStairToSlopeScript : MonoBehaviour {

    private Sprite slopeImage;

    public void ConvertToDownSlope()
    {
        slopeImage = GameObject.Find("City Level Creator").GetComponent<LevelCreatorScript>().slopeImage;

        gameObject.name = "Slope Down";
        gameObject.tag = "Ground";
        GetComponent<SpriteRenderer>().sprite = slopeImage;
        // Making the edge collider solid and deleting ObstacleScript at once turns the piece from
        // an obstacle trigger into a surface. DestroyImmediate removes the script right away
        // rather than at the end of the frame.
        GetComponent<EdgeCollider2D>().isTrigger = false;

        DestroyImmediate(GetComponent<ObstacleScript>());
    }

    public void ConvertToUpSlope()
    {
        slopeImage = GameObject.Find("City Level Creator").GetComponent<LevelCreatorScript>().slopeImage;

        gameObject.name = "Slope Up";
        gameObject.tag = "Ground";
        GetComponent<SpriteRenderer>().sprite = slopeImage;
        GetComponent<EdgeCollider2D>().isTrigger = false;

        DestroyImmediate(GetComponent<ObstacleScript>());
    }

    public void RemoveMe()
    {
        // Only this converter component is deleted; the converted object stays.
        DestroyImmediate(GetComponent<ConvertStairToSlopeScript>());

    }
}
