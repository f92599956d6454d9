/*
 * Builds colliders and die triggers for an environment's railing children and end points.
 * CreateRailings makes three passes over the direct children. Each simple railing gets a solid box
 * collider and one trigger. Runs of same-named inclined railings get an edge collider and a
 * trigger on their first piece. End Point children get an EndPointScript. All triggers are
 * parented under a shared "Railing Triggers" object, and Start deletes this component once play
 * begins.
 */
using UnityEngine;

public class EnvironmentScript : MonoBehaviour {

    // Use this for initialization
    void Start () {

        DestroyImmediate(GetComponent<EnvironmentScript>());
	}
	
	public void CreateRailings()
    {
        // An existing "Railing Triggers" parent is reused; a new one is made only when none exists.
        GameObject railingTriggers = null;

        if (GameObject.Find("Railing Triggers") == null)
        {
            railingTriggers = new GameObject();
            railingTriggers.name = "Railing Triggers";
            railingTriggers.transform.position = Vector3.zero;
        }
        else
        {
            railingTriggers = GameObject.Find("Railing Triggers");
        }

        // Every call creates new trigger objects, so running CreateRailings a second time adds a
        // second set beside the first.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.name == "Simple Railings")
            {
                // Any old box collider is replaced, and every rail gets a new box.
                if (child.GetComponent<BoxCollider2D>() != null)
                {
                    DestroyImmediate(child.GetComponent<BoxCollider2D>());
                }
                child.AddComponent<BoxCollider2D>();

                child.GetComponent<BoxCollider2D>().isTrigger = false;
                child.tag = "Rail";

                GameObject obstacle = new GameObject();
                obstacle.name = "Simple Rail Die Trigger";
                obstacle.tag = "Obstacle";
                obstacle.AddComponent<ObstacleScript>();
                obstacle.AddComponent<BoxCollider2D>();
                obstacle.GetComponent<BoxCollider2D>().isTrigger = true;

                // The trigger sits 4.5 units left of the rail, multiplied by the absolute x scale
                // so that a mirrored rail gets the same direction. A scale of -2 puts it 9 units
                // left.
                obstacle.transform.position = (child.transform.position - new Vector3(4.5f, 0, 0)*Mathf.Abs(child.transform.localScale.x));
                obstacle.transform.SetParent(railingTriggers.transform);
            }
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;

            if (child.name == "Inclined Railings")
            {
                if (child.GetComponent<BoxCollider2D>() != null)
                {
                    DestroyImmediate(child.GetComponent<BoxCollider2D>());
                }

                if (child.GetComponent<EdgeCollider2D>() == null)
                {
                    // A piece whose previous sibling is also named "Inclined Railings" continues a
                    // run and gets no new edge collider. Only index 0 or the first piece of a run
                    // gets one.
                    if (i == 0 || child.name != transform.GetChild(i - 1).gameObject.name)
                    {
                        child.AddComponent<EdgeCollider2D>();
                    }
                }

                // Continuation pieces may have no edge collider at all, so the check comes before
                // setting it solid.
                if (child.GetComponent<EdgeCollider2D>() != null)
                {
                    child.GetComponent<EdgeCollider2D>().isTrigger = false;
                }
                child.tag = "Rail";


                if (i == 0 || child.name != transform.GetChild(i - 1).gameObject.name)
                {
                    // Inclined triggers are 0.75 by 1 and sit 1.7 left and 0.8 up, multiplied by
                    // the absolute x scale. At scale 1, a rail at (10, 2) gets its trigger at
                    // (8.3, 2.8).
                    GameObject obstacle = new GameObject();
                    obstacle.name = "Inclined Rail Die Trigger";
                    obstacle.tag = "Obstacle";
                    obstacle.AddComponent<ObstacleScript>();
                    obstacle.AddComponent<BoxCollider2D>();
                    obstacle.GetComponent<BoxCollider2D>().isTrigger = true;
                    obstacle.GetComponent<BoxCollider2D>().size = new Vector2(0.75f, 1);

                    obstacle.transform.position = (child.transform.position - new Vector3(1.7f, -0.8f, 0) * Mathf.Abs(child.transform.localScale.x));
                    obstacle.transform.SetParent(railingTriggers.transform);
                }
                else
                {
                    // A continuation piece more than 4 units right of its previous sibling counts
                    // as a gap and gets its own trigger. Siblings at x 10 and 15 differ by 5 and
                    // qualify; 10 and 13 do not. A piece lying left of its sibling gives a
                    // negative difference and no trigger.
                    if (child.transform.position.x - transform.GetChild(i - 1).gameObject.transform.position.x > 4.0f)
                    {
                        GameObject obstacle = new GameObject();
                        obstacle.name = "Inclined Rail Die Trigger";
                        obstacle.tag = "Obstacle";
                        obstacle.AddComponent<ObstacleScript>();
                        obstacle.AddComponent<BoxCollider2D>();
                        obstacle.GetComponent<BoxCollider2D>().isTrigger = true;
                        obstacle.GetComponent<BoxCollider2D>().size = new Vector2(0.75f, 1);

                        obstacle.transform.position = (child.transform.position - new Vector3(1.7f, -0.8f, 0) * Mathf.Abs(child.transform.localScale.x));
                        obstacle.transform.SetParent(railingTriggers.transform);
                    }
                }
            }
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            // Any child whose name contains "End Point" gets an EndPointScript only if it lacks
            // one, so repeated calls do not stack scripts.
            if (transform.GetChild(i).gameObject.name.Contains("End Point"))
            {
                if (transform.GetChild(i).gameObject.GetComponent<EndPointScript>() == null)
                {
                    transform.GetChild(i).gameObject.AddComponent<EndPointScript>();
                }
            }
        }        

    }

}
