/*
 * Nudges the first two points of this object's EdgeCollider2D in small steps and draws the
 * collider as red gizmo lines. Each step method rereads the points, moves one point and writes the
 * whole array back. When the object's name contains "Slope", the move is diagonal; otherwise it is
 * along x only. MassChanges repeats one chosen step howManyTimes. Start removes the component when
 * play begins, so it does not stay on the object at runtime.
 */
using UnityEngine;

public class EdgeAdjusterScript : MonoBehaviour {

    EdgeCollider2D col;
    Vector2[] points;
    /// <summary>
    /// offsetValue is the step size, and x and y scale it for slopes. For example, with 0.005,
    /// FirstPointPlus moves a slope point by +0.00965 in x and -0.00495 in y.
    /// </summary>
    public float offsetValue = 0.005f;
    private float x = 1.93f, y = 0.99f;

    [HideInInspector] public EdgeAdjusterScript.MassCallFunction functionToCall;
    [HideInInspector] public int howManyTimes = 1;

    public enum MassCallFunction
    {
        NONE,
        FIRST_POINT_PLUS,
        FIRST_POINT_MINUS,
        SECOND_POINT_PLUS,
        SECOND_POINT_MINUS
    }


    // Use this for initialization
    void Start () {
        RemoveMe();
    }

    private void RemoveMe()
    {
        Destroy(GetComponent<EdgeAdjusterScript>());
    }

    private void OnDrawGizmos()
    {
        EdgeCollider2D edge = GetComponent<EdgeCollider2D>();
        Transform tr = GetComponent<Transform>();

        if (edge != null)
        {
            int index = 0;
            foreach (Vector2 point in edge.points)
            {
                // The last point has no successor, so Length - 1 segments are drawn. index
                // advances only inside this branch, which runs for every point except the last.
                if (index != edge.points.Length - 1)
                {
                    // Only the transform's position is added to the local points, so the lines do
                    // not follow the object's rotation or scale.
                    Vector3 from = new Vector3(point.x + tr.position.x, point.y + tr.position.y, 0.0f);
                    Vector3 to = new Vector3(edge.points[index + 1].x + tr.position.x, edge.points[index + 1].y + tr.position.y, 0.0f);

                    Gizmos.color = Color.red;

                    Gizmos.DrawLine(from, to);

                    index++;
                }
            }
        }
        
    }

    public void FirstPointPlus()
    {
        GetValues();
        Vector2 vec = points[0];

        if (gameObject.name.Contains("Slope"))
        {
            vec.x += x * offsetValue;
            vec.y -= y * offsetValue;
        }
        else
        {
            vec.x += offsetValue;
        }

        points[0] = vec;
        // Assigning the array back through col.points is what changes the collider; editing the
        // local array alone does not.
        col.points = points;
    }

    /// <summary>
    /// This is the exact inverse of FirstPointPlus, so a plus followed by a minus returns the point
    /// to where it started, up to float rounding.
    /// </summary>
    public void FirstPointMinus()
    {
        GetValues();
        Vector2 vec = points[0];

        if (gameObject.name.Contains("Slope"))
        {
            vec.x -= x * offsetValue;
            vec.y += y * offsetValue;
        }
        else
        {
            vec.x -= offsetValue;
        }

        points[0] = vec;
        col.points = points;
    }

    public void SecondPointPlus()
    {
        // Works like the first-point methods but on index 1, so the collider needs at least two
        // points.
        GetValues();
        Vector2 vec = points[1];

        if (gameObject.name.Contains("Slope"))
        {
            vec.x += x * offsetValue;
            vec.y -= y * offsetValue;
        }
        else
        {
            vec.x += offsetValue;
        }

        points[1] = vec;
        col.points = points;
    }

    public void SecondPointMinus()
    {
        GetValues();
        Vector2 vec = points[1];

        if (gameObject.name.Contains("Slope"))
        {
            vec.x -= x * offsetValue;
            vec.y += y * offsetValue;
        }
        else
        {
            vec.x -= offsetValue;
        }

        points[1] = vec;
        col.points = points;
    }

    public void MassChanges()
    {
        // Each case repeats one step howManyTimes. For example, FIRST_POINT_PLUS with 3 and an
        // offset of 0.005 moves a non-slope first point 0.015 along x. A count of zero or less
        // does nothing.
        switch (functionToCall)
        {
            case EdgeAdjusterScript.MassCallFunction.NONE:
                for (int i = 0; i < howManyTimes; i++)
                {
                    Debug.Log("no function selected to call");
                }
                break;
            case EdgeAdjusterScript.MassCallFunction.FIRST_POINT_PLUS:
                for (int i = 0; i < howManyTimes; i++)
                {
                    FirstPointPlus();
                }
                break;
            case EdgeAdjusterScript.MassCallFunction.FIRST_POINT_MINUS:
                for (int i = 0; i < howManyTimes; i++)
                {
                    FirstPointMinus();
                }
                break;
            case EdgeAdjusterScript.MassCallFunction.SECOND_POINT_PLUS:
                for (int i = 0; i < howManyTimes; i++)
                {
                    SecondPointPlus();
                }
                break;
            case EdgeAdjusterScript.MassCallFunction.SECOND_POINT_MINUS:
                for (int i = 0; i < howManyTimes; i++)
                {
                    SecondPointMinus();
                }
                break;
        }
    }

    private void GetValues()
    {
        // The collider is fetched on every call rather than cached, so each step in a MassChanges
        // loop starts from the point the previous step left.
        col = GetComponent<EdgeCollider2D>();
        points = col.points;
    }
}
