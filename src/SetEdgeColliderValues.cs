/*
 * Places a slope object from one or two reference objects and shapes its EdgeCollider2D into a
 * two-point line raised above the road. It adds a RotatePlayerOnSlope and then offsets the line's
 * ends according to the slope direction. The Plus and Minus methods nudge a single edge point by a
 * tenth of the x and y steps, or move the whole object by a quarter of them along a diagonal. At
 * Start, an object whose name contains Down gets one extra first-point nudge, and then this
 * component removes itself.
 */
using UnityEngine;
using System.Collections.Generic;



public class SetEdgeColliderValues : MonoBehaviour {

    // this script is for easy creation or shifting of slope obstacles according to a slope game object.


    [HideInInspector]
    public bool enableLongPress;

    /// <summary>
    /// Scales the edge length; SetValuesNow subtracts tempSmoothing from it while building the
    /// points and adds it back afterwards.
    /// </summary>
    public float numberOfSlopes = 1f;  // this means whether it is a singleSlope or double slope

    public List<GameObject> refferenceGameObjects = new List<GameObject>();  // these refference GO will be used to set position


    /// <summary>
    /// Base steps along x and y that all point and position nudges divide from.
    /// </summary>
    private float x = 1.93f;
    private float y = 0.99f;

    private float tempSmoothing = 0.5f;


    void Start()
    {
        if (gameObject.name.Contains("Down"))
            FirstPointPlus();

        // Destroys only this component, so the collider shape it set stays on the object.
        Destroy(GetComponent<SetEdgeColliderValues>());
    }


    public void SetValuesNow()
    {
        // set the game objec position first

        switch (refferenceGameObjects.Count)
        {
            // With no references nothing is moved or reshaped.
            case 0:
                Debug.Log("refference game objects are not set yet.");
                return;

            case 1:   // if just one object is used as refference then put this object at the same place as that one
              
                if (refferenceGameObjects[0] == null)
                {
                    Debug.Log("reffernece gameobject are null");
                    return;
                }
                // A single reference is copied exactly, including its z.
                gameObject.transform.position = refferenceGameObjects[0].transform.position;
                break;

            case 2:

                if (refferenceGameObjects[0] == null || refferenceGameObjects[1] == null)
                {
                    Debug.Log("reffernece gameobject are null");
                    return;
                }
                float x1 = refferenceGameObjects[0].transform.position.x;
                float y1 = refferenceGameObjects[0].transform.position.y;

                float x2 = refferenceGameObjects[1].transform.position.x;
                float y2 = refferenceGameObjects[1].transform.position.y;


                // With two references the object goes to their midpoint: (0,0) and (4,2) give
                // (2,1), with z forced to 0.
                float x3 = (x1 + x2) / 2;
                float y3 = (y1 + y2) / 2;

                gameObject.transform.position = new Vector3(x3, y3, 0);

                break;

            // More than two references only logs, and unlike the null cases it does not return, so
            // the collider is still reshaped at the current position.
            default:
                Debug.Log("reffernce GO list is out of range.");
                break;
        }

        // set the edge collider2d positions now

        numberOfSlopes -= tempSmoothing;

        List<Vector2> edgePoints = new List<Vector2>();
        Vector2 v1 = new Vector2(0, 0);

        // With numberOfSlopes 1 the factor is 0.5/2, so the first point is (-0.4825, 0.2475) and
        // the second is (0.4825, -0.2475); the 3 added next lifts them to y 3.2475 and 2.7525.
        v1.x = -1 * x * (numberOfSlopes / 2);
        v1.y = y * (numberOfSlopes / 2);

        v1 += new Vector2(0, 3f);    // sets the first point just above the road surface not on i
        edgePoints.Add(v1);

        Vector2 v2 = new Vector2(0, 0);

        v2.x = x * (numberOfSlopes / 2);
        v2.y = -1 * y * (numberOfSlopes / 2);

        v2 += new Vector2(0, 3f);   // sets the second point just above the road surface not on it

        edgePoints.Add(v2);
        GetComponent<EdgeCollider2D>().points = edgePoints.ToArray();

        // Restoring the value keeps repeated calls from shrinking it further each time.
        numberOfSlopes += tempSmoothing;

        // ADD ROTATE PLAYER ON SLOPE SCRIPT AND CHECK FOR ROTATION
        if (GetComponent<RotatePlayerOnSlope>() == null)
            gameObject.AddComponent<RotatePlayerOnSlope>();

        // UP moves the first point 4 steps, (+0.772, -0.396), and the second 3 steps, (+0.579,
        // -0.297). DOWN, the default type for a freshly added component, moves only the first
        // point 3 steps the other way, (-0.579, +0.297).
        if (gameObject.GetComponent<RotatePlayerOnSlope>().type == RotatePlayerOnSlope.SlopeType.UP)
        {
            for (int i = 0; i < 4; i++)
                FirstPointPlus();

            for (int i = 0; i < 3; i++)
                SecondPointPlus();
        }
        else if (gameObject.GetComponent<RotatePlayerOnSlope>().type == RotatePlayerOnSlope.SlopeType.DOWN)
        {
            for (int i = 0; i < 3; i++)
                FirstPointMinus();
        }
    }


    public void FirstPointPlus()
    {
        int pointIndex = 0;
        // The points property hands out a copy, so the edited array must be assigned back for the
        // change to take effect.
        Vector2[] edge = GetComponent<EdgeCollider2D>().points;

        // Each call moves the point 0.193 right and 0.099 down; the Minus variants undo exactly
        // one such step.
        edge[pointIndex].x = edge[pointIndex].x + x / 10;
        edge[pointIndex].y = edge[pointIndex].y - y / 10;

        GetComponent<EdgeCollider2D>().points = edge;
    }


    public void FirstPointMinus()
    {
        int pointIndex = 0;
        Vector2[] edge = GetComponent<EdgeCollider2D>().points;

        edge[pointIndex].x = edge[pointIndex].x - x / 10;
        edge[pointIndex].y = edge[pointIndex].y + y / 10;

        GetComponent<EdgeCollider2D>().points = edge;
    }

    public void SecondPointPlus()
    {
        int pointIndex = 1;
        Vector2[] edge = GetComponent<EdgeCollider2D>().points;

        edge[pointIndex].x = edge[pointIndex].x + x / 10;
        edge[pointIndex].y = edge[pointIndex].y - y / 10;

        GetComponent<EdgeCollider2D>().points = edge;
    }


    public void SecondPointMinus()
    {
        int pointIndex = 1;
        Vector2[] edge = GetComponent<EdgeCollider2D>().points;

        edge[pointIndex].x = edge[pointIndex].x - x / 10;
        edge[pointIndex].y = edge[pointIndex].y + y / 10;

        GetComponent<EdgeCollider2D>().points = edge;
    }

    public void PlusPositionUP()
    {
        // Moves the object one quarter step along the rising diagonal, (0.4825, 0.2475) per call,
        // keeping z unchanged.
        transform.localPosition += new Vector3(x / 4, y / 4);
    }

    public void MinusPositionUP()
    {
        transform.localPosition -= new Vector3(x / 4, y / 4);
    }


	public void PlusPositionDOWN()
	{
		// Moves along the falling diagonal instead; the position is built field by field, so z is
		// reset to 0 rather than kept.
		Vector3 tempPos;
		tempPos.x = transform.localPosition.x + x / 4;
		tempPos.y = transform.localPosition.y - y / 4;
		tempPos.z = 0f;
		transform.localPosition = tempPos;
	}
	
	public void MinusPositionDOWN()
	{
		Vector3 tempPos;
		tempPos.x = transform.localPosition.x - x / 4;
		tempPos.y = transform.localPosition.y + y / 4;
		tempPos.z = 0f;
		transform.localPosition = tempPos;
	}
	

}
