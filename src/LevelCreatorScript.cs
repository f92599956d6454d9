using UnityEngine;

/// <summary>
/// Editor-side builder that chains sprite pieces onto the one held in lastCreated. Each Create
/// method picks a join offset by comparing the previous piece's sprite asset by reference against
/// the six sprite fields. Swapping a sprite field for a different asset therefore changes which
/// branch existing pieces fall into.
/// </summary>
public class LevelCreatorScript : MonoBehaviour
{
    public Sprite fullWall;
    public Sprite startWall;
    public Sprite middleWall;
    public Sprite endWall;
    public Sprite slopeImage;
    public Sprite stairsImage;

    /// <summary>
    /// Extra nudge added on top of each piece's built-in join distance. It is added to both x and y
    /// in every branch, so offset (0.5, 0) after a full wall puts the next full wall 13 units to
    /// the right instead of 12.5.
    /// </summary>
    [HideInInspector]
    public Vector2 offset;
    /// <summary>
    /// The piece the next Create call joins to. Every Create method casts it to GameObject and
    /// reads its SpriteRenderer first, so it must hold a GameObject with a SpriteRenderer before
    /// any Create call.
    /// </summary>
    [HideInInspector]
    public UnityEngine.Object lastCreated;
    /// <summary>
    /// When true, the offset goes back to zero after each successful creation. Creations that bail
    /// out early return before that step, so the offset survives a refused join.
    /// </summary>
    [HideInInspector]
    public bool autoResetOffset;
    /// <summary>
    /// Flips the new piece by negating its x scale. It also lowers its sorting order below the
    /// previous piece unless a branch overrides it.
    /// </summary>
    [HideInInspector]
    public bool mirrorThisCreation;
    /// <summary>
    /// X distance from the first child of "Starting Segment" to the last created piece. It is
    /// recomputed after every add and refresh, not accumulated.
    /// </summary>
    [HideInInspector]
    public float lengthOfStage;
    /// <summary>
    /// Child of "All Floors" from which MoveGameObjects starts shifting. That piece and every later
    /// sibling move.
    /// </summary>
    [HideInInspector]
    public Object refferenceGameObject;
    /// <summary>
    /// Signed x amount added to each shifted piece. Negative values move pieces left.
    /// </summary>
    [HideInInspector]
    public float refferenceXvalue;
    /// <summary>
    /// When true, the reference object and x amount are cleared after a move. This keeps a second
    /// click from shifting the same pieces again.
    /// </summary>
    [HideInInspector]
    public bool resetRefferenceAfterMoving;
  

    //reset offset back to 0,0 when auto reset is on
    public void ResetOffsetNow()
    {
        // Only clears the offset when auto reset is on; otherwise the same offset is reused by
        // every following creation.
        if (autoResetOffset)
        {
            offset = new Vector2(0, 0);
        }

    }
    //call this method when Last Created not reflexing on the editor window after Create a floor
    public void RefreshLastGameObject()
    {
        // "All Floors" is the parent every created piece is put under. Without it, the chain
        // restarts from the last child of "Starting Segment".
        if (GameObject.Find("All Floors") == null) //default is 'All Floors' for just in case we should have a child in the parent object refence and be sure we have a parent object.
        {
            Debug.Log("All floors not found");
            GetFromStartingSegment();
        }
        else
        {
            Transform DestinationParentObject = GameObject.Find("All Floors").transform;
            if (DestinationParentObject.childCount > 0)
            {
                // The highest child index is the newest piece, because each creation is parented
                // last. This keeps lastCreated in step with the hierarchy after deletions or
                // manual edits.
                lastCreated = DestinationParentObject.GetChild(DestinationParentObject.childCount - 1).gameObject;
            }
            else
            {
                Debug.Log("all floors is there but nothing in the child.");
                GetFromStartingSegment();
            }
        }
        // The stage length is recomputed from whatever lastCreated now points to, including the
        // starting-segment fallback.
        ChangeLengthOfStage();
    }
    /// <summary>
    /// Falls back to the last child of the "Starting Segment" object as the join point. This is
    /// used when no floor has been created yet.
    /// </summary>
    void GetFromStartingSegment()
    {
        // GameObject.Find only returns active objects, so an inactive starting segment counts as
        // missing here.
        if (GameObject.Find("Starting Segment") == null)
        {
            Debug.Log("Please drag the 'Starting Segment' game object from the prefabs folder for automatic first detection.");
        }
        else
        {
            GameObject StartingSegment = GameObject.Find("Starting Segment");
            // The last child of the starting segment is taken as its rightmost joinable piece.
            lastCreated = StartingSegment.transform.GetChild(StartingSegment.transform.childCount - 1).gameObject;
        }

    }

    //delete last game object
    public void DeleteLastGameObject()
    {
        // With no "All Floors" parent there is nothing to delete. The refresh below still runs.
        if (GameObject.Find("All Floors") == null)
        {
            Debug.Log("nothing was created in past");
        }
        else
        {
            int childAmount = GameObject.Find("All Floors").transform.childCount;
            if (childAmount > 0)
            {
                // DestroyImmediate is used because this runs from editor buttons, where a deferred
                // Destroy would leave the child counted. That would make the refresh below pick
                // the deleted piece again.
                DestroyImmediate(GameObject.Find("All Floors").transform.GetChild(childAmount - 1).gameObject);//destroy last game object
            }
            else
            {
                Debug.Log("No child found in all floors game object");
            }
        }

        //refresh last game object
        RefreshLastGameObject();
    }

    /// <summary>
    /// Parents a new piece under "All Floors", creating that parent at the origin on first use. It
    /// then tags the piece and updates the stage length.
    /// </summary>
    void AddCreateGameObjectToEnvironment(GameObject go)
    {
        if(GameObject.Find("All Floors") == null) //default is 'All Floors' for just in case we should have a child in the parent object refence and be sure we have a parent object.
        {
            // The parent sits at the origin, so a child's world position equals its local position
            // after parenting.
            GameObject obj = new GameObject();
            obj.name = "All Floors"; //parent object holding every created floor
            obj.transform.position = new Vector3(0, 0, 0);
        }

        // SetParent keeps world position by default, so pieces positioned before this call stay
        // where they were placed.
        go.transform.SetParent(GameObject.Find("All Floors").transform);// complete the second to parenting.

        // Only the stairs sprite is tagged Obstacle; slopes and all wall pieces are tagged Ground.
        // The comparison is by sprite asset, so both up and down stairs count.
        if (go.GetComponent<SpriteRenderer>().sprite != stairsImage) //floors get the ground tag, stairs get the obstacle tag.
        {
            go.tag = "Ground";
        }
        else
        {
            go.tag = "Obstacle";
        }
        // Reads lastCreated, which is why every Create method assigns lastCreated before calling
        // this.
        ChangeLengthOfStage();//check the length of stage from the Starting segment to the last segment was created
    }


    /// <summary>
    /// Example: starting child at x = 0 and last piece at x = 37.5 gives a length of 37.5. A last
    /// piece left of the start gives a negative length.
    /// </summary>
    void ChangeLengthOfStage() //length of stage between starting segment to the last created.
    {
        GameObject getLast = lastCreated as GameObject;
        // Always measures from child 0 of "Starting Segment", even though the fallback join point
        // uses its last child.
        lengthOfStage = getLast.transform.position.x - GameObject.Find("Starting Segment").transform.GetChild(0).gameObject.transform.position.x;
    }
    //call this functions after you moved the Last Created GameObject to have another floor segment
    // use offset vector2 to fine position.
    //use mirror this mirrors the game object.
    //detects by connected the 'lastcreated' game object

    public void CreateFullWall()
    {
        // Each Create method follows the same shape: read the previous piece, build a sprite
        // object on the "Floor" layer, choose the sort order and facing, then place it by previous
        // sprite type.
        GameObject getLast = lastCreated as GameObject;// we get here the last clicked game object
        // The previous renderer supplies both the sprite used to pick the join rule and the base
        // sorting order.
        SpriteRenderer getLastPreviousSprite = getLast.GetComponent<SpriteRenderer>(); // get here its sprite we will use it for when a floor will create sorting layer will be calculacted.

        //create a child object and set some values

        GameObject wallFull = new GameObject();
        wallFull.name = "Floor";
        SpriteRenderer wallFullSp = wallFull.AddComponent<SpriteRenderer>();
        wallFullSp.sprite = fullWall;
        wallFullSp.sortingLayerName = "Floor";

        if (mirrorThisCreation)
        {
            // Negating x scale flips the sprite about its pivot. Join distances in the mirrored
            // branches are measured against this flipped image.
            wallFull.transform.localScale = new Vector3(wallFull.transform.localScale.x * -1, wallFull.transform.localScale.y, wallFull.transform.localScale.z);
            // A mirrored piece draws one order below its neighbour and an unmirrored one draws one
            // above. Example: previous order 4 gives 3 mirrored or 5 normal. Long runs keep
            // climbing or falling without limit.
            wallFullSp.sortingOrder = getLastPreviousSprite.sortingOrder - 1;
        }
        else
        {
            wallFullSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
        }
        //Check the last game objects sprite and join it to the fullwall correctly.
        Vector3 ToSegment;
        ToSegment = new Vector3();
        // A full wall after a full wall uses the widest step of 12.5, while every other full-wall
        // join uses 7.4 or 7.2.
        if (getLastPreviousSprite.sprite == fullWall) //we've found that 'lastcreated' game object sprite was fullwall image.
        {
            ToSegment.x = getLast.transform.position.x + offset.x + 12.5f; //default position x is 12.5
            ToSegment.y = getLast.transform.position.y + offset.y;
            ToSegment.z = 0;
            wallFull.transform.position = ToSegment;
        }
        else if (getLastPreviousSprite.sprite == startWall) //we've found that 'lastcreated' game object sprite was start wall image.
        {
            // Directly after a start piece, a full wall is refused unless some offset is given.
            // Any non-zero x or y is accepted.
            if (offset.x == 0 && offset.y == 0) //offset must be not 0, 0 when the starting part of the wall and fullwall are created.
            {
                Debug.Log("starting part of wall & full wall do not match to join with each other.!");
                // The refused piece is destroyed before lastCreated is touched. The chain, offset
                // and stage length stay as they were.
                DestroyImmediate(wallFull);
                return;
            }
            ToSegment.x = getLast.transform.position.x + offset.x + 7.4f;
            ToSegment.y = getLast.transform.position.y + offset.y;
            ToSegment.z = 0;
            wallFull.transform.position = ToSegment; // created object position setted.
        }
        else if (getLastPreviousSprite.sprite == middleWall) //we've found that 'lastcreated' game object sprite was middle wall image.
        {
            // A full wall can never follow a middle piece, mirrored or not. The new object is
            // destroyed and the call does nothing else.
            Debug.Log("middle part of wall & full wall do not match to join with each other.!");
            DestroyImmediate(wallFull); // there is no created game object in this way problem.starting part of the wall can only continues
            return;
        }
        else if (getLastPreviousSprite.sprite == endWall) //we've found that 'lastcreated' game object sprite was end wall image.
        {
            // After an end piece, only an unmirrored full wall is allowed. Mirror mode is refused
            // with a log.
            if(mirrorThisCreation) //in mirror mode starting part a case might not be use to join it we should prevent it to fail in mathematically in the made.
            {
                Debug.Log("mirror of end wall & full wall do not match.! Please turn off the mirror option");
                DestroyImmediate(wallFull);//mirror of the end wall has no competible position x multplanitile to use it to create wall again.
                return;
            }
            ToSegment.x = getLast.transform.position.x + offset.x + 7.4f;
            ToSegment.y = getLast.transform.position.y + offset.y;
            ToSegment.z = 0;
            wallFull.transform.position = ToSegment; // created object position setted.
        }
        else if (getLastPreviousSprite.sprite == slopeImage) //we've found that 'lastcreated' game object sprite was slope image.
        {
            // Unmirrored joins after a slope or stairs drop 0.99 in y to meet the lower edge of
            // that piece. Mirrored joins keep the same height.
            if (!mirrorThisCreation ) //same logic case for stairs image, pos.y needed 0.99f to correctly join with slope image
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 7.2f;
                // Example: slope at (10, 2) with zero offset puts this full wall at (17.2, 1.01).
                ToSegment.y = getLast.transform.position.y + offset.y - 0.99f;
                ToSegment.z = 0;
                wallFull.transform.position = ToSegment; // created object position setted.
            }
            else //mirror case y 0.99f must be not aplicable
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 7.2f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallFull.transform.position = ToSegment; // created object position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == stairsImage ) //we've found that 'lastcreated' game object sprite was stairs image.
        {
            if (!mirrorThisCreation) //same logic case for slope image, pos.y needed 0.99f to correctly join with stairs image
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 7.2f;
                ToSegment.y = getLast.transform.position.y + offset.y - 0.99f;
                ToSegment.z = 0;
                wallFull.transform.position = ToSegment; // created object position setted.
            }
            else //mirror case y 0.99f must be not aplicable
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 7.2f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallFull.transform.position = ToSegment; // created object position setted.
            }
        }
        // Set before parenting because AddCreateGameObjectToEnvironment measures the stage length
        // from lastCreated.
        lastCreated = wallFull;//last created game object are set  as this child game object 

        AddCreateGameObjectToEnvironment(wallFull); //but we have to add this child object to our environmental parent.
        // Runs last, so the offset used for this piece is never lost mid-placement.
        ResetOffsetNow(); //refresh the offset to always want the input for vector 2
    }

    /// <summary>
    /// Builds a wall start piece. Its join distances (2.8, 2.38, 2.15) are shorter than the full
    /// wall's.
    /// </summary>
    public void CreateWallStart()
    {
        GameObject getLast = lastCreated as GameObject;// we get here the last clicked game object
        SpriteRenderer getLastPreviousSprite = getLast.GetComponent<SpriteRenderer>(); //we got here the last clicked game object sprite

        //create a child object and set some values

        GameObject wallStart = new GameObject();
        wallStart.name = "Start Floor";
        SpriteRenderer wallStartSp = wallStart.AddComponent<SpriteRenderer>();
        wallStartSp.sprite = startWall;
        wallStartSp.sortingLayerName = "Floor";

        if (mirrorThisCreation)
        {
            wallStart.transform.localScale = new Vector3(wallStart.transform.localScale.x * -1, wallStart.transform.localScale.y, wallStart.transform.localScale.z);
            wallStartSp.sortingOrder = getLastPreviousSprite.sortingOrder - 1;
        }
        else
        {
            wallStartSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
        }
        //Check the last game objects sprite and join it to the starting wall part correctly.
        Vector3 ToSegment;
        ToSegment = new Vector3();
        // After a full wall the start piece steps 7.4 whether mirrored or not.
        if (getLastPreviousSprite.sprite == fullWall) //we find valid last game object sprite fullwall.
        {
            if (mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 7.4f; //default position x is 7.4f for the mirror case after the full wall
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallStart.transform.position = ToSegment; // created object position setted.
            }
            else
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 7.4f; //default position x is 7.4f for the valid case after the full wall
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallStart.transform.position = ToSegment; // created object position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == startWall) //we've found that 'lastcreated' game object sprite was start wall image.
        {
            // Two start pieces in a row need a non-zero offset only when not mirrored. Mirrored,
            // they join at 2.8 with no check.
            if (!mirrorThisCreation) //offset must be not 0,0, 2 start wall part are not alone.starting part of the wall can only continues
            {
                if (offset.x == 0 && offset.y == 0) //offset must be not 0, 0 when the starting part of the wall and starting part of wall are created.
                {
                    Debug.Log("starting part of wall & another starting part do not match with each other.!");
                    DestroyImmediate(wallStart); 
                    return;
                }
                ToSegment.x = getLast.transform.position.x + offset.x + 2.8f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallStart.transform.position = ToSegment; // created object position setted.
            }
            else
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.8f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallStart.transform.position = ToSegment; // created object position setted.
            }   
        }
        else if (getLastPreviousSprite.sprite == middleWall) //we've found that 'lastcreated' game object sprite was middle wall image.
        {
            // A start piece may follow a middle piece only in mirror mode; unmirrored it is
            // refused and destroyed.
            if(mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.8f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallStart.transform.position = ToSegment; // created object position setted.
            }
            else
            {
                Debug.Log("middle part of wall & starting part do not match with each other.!");
                DestroyImmediate(wallStart); // there is no created game object in this way problem.starting part of the wall can only continues
                return;
            }

        }
        else if (getLastPreviousSprite.sprite == endWall) //we've found that 'lastcreated' game object sprite was end wall image.
        {
            // After an end piece the step is 2.38 in both facings.
            if (mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.38f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallStart.transform.position = ToSegment; // created object position setted.
            }
            else
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.38f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallStart.transform.position = ToSegment; // created object position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == slopeImage) //we've found that 'lastcreated' game object sprite was slope image.
        {
            // Same 0.99 drop as the full wall uses after slopes and stairs, applied only when
            // unmirrored.
            if (!mirrorThisCreation) //same logic case for stairs image, pos.y needed 0.99f to correctly join with slope image
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y - 0.99f;
                ToSegment.z = 0;
                wallStart.transform.position = ToSegment; // created object position setted.
            }
            else //mirror case y 0.99f must be not aplicable
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallStart.transform.position = ToSegment; // created object position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == stairsImage) //we've found that 'lastcreated' game object sprite was stairs image.
        {
            if (!mirrorThisCreation) //same logic case for slope image, pos.y needed 0.99f to correctly join with stairs image
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y - 0.99f;
                ToSegment.z = 0;
                wallStart.transform.position = ToSegment; // created object position setted.
            }
            else //mirror case y 0.99f must be not aplicable
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallStart.transform.position = ToSegment; // created object position setted.
            }
        }
        lastCreated = wallStart;//last created game object are set as this child game object 

        AddCreateGameObjectToEnvironment(wallStart); //but we have to add this child object to our environmental parent.
        ResetOffsetNow(); //refresh the offset to always want the input for vector 2
    }
    /// <summary>
    /// Builds a middle piece. It accepts every previous sprite type with no refusal branch.
    /// </summary>
    public void CreateWallMiddle()
    {
        GameObject getLast = lastCreated as GameObject;// we get here the last clicked game object
        SpriteRenderer getLastPreviousSprite = getLast.GetComponent<SpriteRenderer>(); //we got here the last clicked game object sprite

        //create a child object and set some values

        GameObject wallMiddle = new GameObject();
        wallMiddle.name = "Middle Floor";
        SpriteRenderer wallMiddleSp = wallMiddle.AddComponent<SpriteRenderer>();
        wallMiddleSp.sprite = middleWall;
        wallMiddleSp.sortingLayerName = "Floor";

        if (mirrorThisCreation)
        {
            wallMiddle.transform.localScale = new Vector3(wallMiddle.transform.localScale.x * -1, wallMiddle.transform.localScale.y, wallMiddle.transform.localScale.z);
            wallMiddleSp.sortingOrder = getLastPreviousSprite.sortingOrder - 1;
        }
        else
        {
            wallMiddleSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
        }
        //Check the last game objects sprite and join it to the middle wall part correctly.
        Vector3 ToSegment;
        ToSegment = new Vector3();

        // A full wall needs 7.4 to reach its right edge. Start and middle pieces need 2.8 and an
        // end piece needs 2.4.
        if (getLastPreviousSprite.sprite == fullWall) //if we hit the ful wall case.
        {
            ToSegment.x = getLast.transform.position.x + offset.x + 7.4f; 
            ToSegment.y = getLast.transform.position.y + offset.y;
            ToSegment.z = 0;
            wallMiddle.transform.position = ToSegment; // position setted.
        }
        else if (getLastPreviousSprite.sprite == startWall) //if we hit the starting wall case.
        {
            ToSegment.x = getLast.transform.position.x + offset.x + 2.8f;
            ToSegment.y = getLast.transform.position.y + offset.y;
            ToSegment.z = 0;
            wallMiddle.transform.position = ToSegment; // position setted.
        }
        else if (getLastPreviousSprite.sprite == middleWall) //if we hit the middel wall case
        {
            ToSegment.x = getLast.transform.position.x + offset.x + 2.8f;
            ToSegment.y = getLast.transform.position.y + offset.y;
            ToSegment.z = 0;
            wallMiddle.transform.position = ToSegment; // position setted.
        }
        else if (getLastPreviousSprite.sprite == endWall) //if we hit the end wall case
        {
            ToSegment.x = getLast.transform.position.x + offset.x + 2.4f;
            ToSegment.y = getLast.transform.position.y + offset.y;
            ToSegment.z = 0;
            wallMiddle.transform.position = ToSegment; // position setted.
        }
        else if(getLastPreviousSprite.sprite == slopeImage) //when slope image is at last game object
        {
            // The slope branch re-sets the sort order chosen above. Unmirrored gives previous + 1
            // and mirrored gives previous - 1, the same values as before.
            if (!mirrorThisCreation) //middle wall should have 1 sort order larger than slope image because its off pivot
            {
                wallMiddleSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y - 0.99f; //when its not in mirroer mode y 0.99f chance must be setted
                ToSegment.z = 0;
                wallMiddle.transform.position = ToSegment; // position setted.
            }
            else //if we are using the mirror mode, sortin orer should be exactly one minus than slope iamge
            {
                wallMiddleSp.sortingOrder = getLastPreviousSprite.sortingOrder - 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y; 
                ToSegment.z = 0;
                wallMiddle.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == stairsImage) //when stairs image is at last game object
        {
            // After stairs the middle piece draws one above even in mirror mode, overriding the
            // minus one set at the top of this method.
            if (!mirrorThisCreation) //middle wall should have 1 sort order larger than stairs image because its off pivot
            {
                wallMiddleSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y - 0.99f; // y should change by hand
                ToSegment.z = 0;
                wallMiddle.transform.position = ToSegment; // position setted.
            }
            else //if we are using the mirror mode , sort order should one larger still
            {
                // Example: stairs at order 6 gives this mirrored middle piece order 7, not 5.
                wallMiddleSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y; // y should change by hand
                ToSegment.z = 0;
                wallMiddle.transform.position = ToSegment; // position setted.
            }
        }
        lastCreated = wallMiddle;//last created game object are set as this child game object 

        AddCreateGameObjectToEnvironment(wallMiddle); //but we have to add this child object to our environmental parent.
        ResetOffsetNow(); //refresh the offset to always want the input for vector 2
    }
    /// <summary>
    /// Builds an end piece. Mirrored joins after start or middle pieces use 2.38 instead of 2.8.
    /// </summary>
    public void CreateWallEnd ()
    {
        GameObject getLast = lastCreated as GameObject;// we get here the last clicked game object
        SpriteRenderer getLastPreviousSprite = getLast.GetComponent<SpriteRenderer>(); //we got here the last clicked game object sprite

        //create a child object and set some values

        GameObject wallEnd = new GameObject();
        wallEnd.name = "End Floor";
        SpriteRenderer wallEndSp = wallEnd.AddComponent<SpriteRenderer>();
        wallEndSp.sprite = endWall;
        wallEndSp.sortingLayerName = "Floor";

        if (mirrorThisCreation)
        {
            wallEnd.transform.localScale = new Vector3(wallEnd.transform.localScale.x * -1, wallEnd.transform.localScale.y, wallEnd.transform.localScale.z);
            wallEndSp.sortingOrder = getLastPreviousSprite.sortingOrder - 1;
        }
        else
        {
            wallEndSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
        }
        //Check the last game objects sprite and join it to the End wall part correctly.
        Vector3 ToSegment;
        ToSegment = new Vector3();
        // After a full wall the end piece steps 7.4 in both facings.
        if (getLastPreviousSprite.sprite == fullWall) //if we hit the ful wall case.
        {
            ToSegment.x = getLast.transform.position.x + offset.x + 7.4f;
            ToSegment.y = getLast.transform.position.y + offset.y;
            ToSegment.z = 0;
            wallEnd.transform.position = ToSegment; // position setted.
        }
        else if (getLastPreviousSprite.sprite == startWall) //if we hit the starting wall case.
        {
            if (!mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.8f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallEnd.transform.position = ToSegment; // position setted.
            }
            else
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.38f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallEnd.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == middleWall) //if we hit the middel wall case
        {
            if (!mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.8f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallEnd.transform.position = ToSegment; // position setted.
            }
            else
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.38f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallEnd.transform.position = ToSegment; // position setted. 
            }
        }
        else if (getLastPreviousSprite.sprite == endWall) //if we hit the end wall case
        {
            // End after end steps 2.38 in both facings.
            if(!mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.38f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallEnd.transform.position = ToSegment; // position setted.
            }
            else
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.38f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                wallEnd.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == slopeImage) //when slope image is at last game object
        {
            // After slopes and stairs the end piece always draws one below the previous piece,
            // overriding the plus one set for unmirrored pieces at the top.
            if (!mirrorThisCreation) //end wall should have 1 sort order less than slope image
            {
                // Example: slope at order 5 gives this end piece order 4 in either facing.
                wallEndSp.sortingOrder = getLastPreviousSprite.sortingOrder - 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y - 0.99f; //when its not in mirroer mode y 0.99f chance must be setted
                ToSegment.z = 0;
                wallEnd.transform.position = ToSegment; // position setted.
            }
            else //if we are using the mirror mode, sortin orer should be exactly one minus than slope iamge
            {
                wallEndSp.sortingOrder = getLastPreviousSprite.sortingOrder - 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y; 
                ToSegment.z = 0;
                wallEnd.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == stairsImage) //when stairs image is at last game object
        {
            if (!mirrorThisCreation) //end wall should have 1 sort order less than stairs image
            {
                wallEndSp.sortingOrder = getLastPreviousSprite.sortingOrder - 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y - 0.99f; // y should change by hand
                ToSegment.z = 0;
                wallEnd.transform.position = ToSegment; // position setted.
            }
            else //if we are using the mirror mode , sort order should still be one less
            {
                wallEndSp.sortingOrder = getLastPreviousSprite.sortingOrder - 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y; // y should change by hand
                ToSegment.z = 0;
                wallEnd.transform.position = ToSegment; // position setted.
            }
        }
        lastCreated = wallEnd;//last created game object are set as this child game object 

        AddCreateGameObjectToEnvironment(wallEnd); //but we have to add this child object to our environmental parent.
        ResetOffsetNow(); //refresh the offset to always want the input for vector 2
    }
    /// <summary>
    /// Builds a descending slope. The unflipped slope sprite is treated as the down direction.
    /// </summary>
    public void CreateDownSlope()
    {
        GameObject getLast = lastCreated as GameObject;// we get here the last clicked game object
        SpriteRenderer getLastPreviousSprite = getLast.GetComponent<SpriteRenderer>(); //we got here the last clicked game object sprite

        //create a child object and set some values

        GameObject slopeDown = new GameObject();
        slopeDown.name = "Slope Down";
        SpriteRenderer slopeDownSp = slopeDown.AddComponent<SpriteRenderer>();
        slopeDownSp.sprite = slopeImage;
        slopeDownSp.sortingLayerName = "Floor";

        // In mirror mode the down slope is flipped and, to meet the previous edge, is raised by
        // 0.99 rather than lowered.
        if (mirrorThisCreation) //when create upslope image instead start and end the mirror case mirroric
        {
            slopeDown.transform.localScale = new Vector3(slopeDown.transform.localScale.x * -1, slopeDown.transform.localScale.y, slopeDown.transform.localScale.z);
            slopeDownSp.sortingOrder = getLastPreviousSprite.sortingOrder - 1;
        }
        else
        {
            slopeDownSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
        }
        //Check the last game objects sprite and join it to the slope down wall part correctly.
        Vector3 ToSegment; //dont change any   pivot chanğes at the bottom
        ToSegment = new Vector3();
        // The y change here is the inverse of the wall rules. Unmirrored, a down slope after a
        // wall keeps the same y, and mirrored it rises 0.99.
        if (getLastPreviousSprite.sprite == fullWall) //if we hit the ful wall case.
        {
            if (!mirrorThisCreation) //incase mirroring
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 7.2f; // joins perfectly without a y change
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                slopeDown.transform.position = ToSegment; // position setted.
            }
            else
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 7.2f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // because of flipping the image have to move up vertical to join perfectly.
                ToSegment.z = 0;
                slopeDown.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == startWall) //if we hit the starting wall case.
        {
            // Unmirrored after start or middle pieces, the slope draws one above them, matching
            // the default.
            if (!mirrorThisCreation) //slope should have 1 sort order larger than start wall
            {
                slopeDownSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                slopeDown.transform.position = ToSegment; // position setted.
            }
            else //mirror cases need a y 0.99f becuase of the flip
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f;
                ToSegment.z = 0;
                slopeDown.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == middleWall) //if we hit the middle wall case.
        {
            if (!mirrorThisCreation) //slope should have 1 sort order larger than middle wall
            {
                slopeDownSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                slopeDown.transform.position = ToSegment; // position setted.
            }
            else //mirror cases need a y 0.99f becuase of the flip
            {
                // Mirrored after a middle piece, the slope still draws one above, overriding the
                // minus one from the mirror step.
                slopeDownSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f;
                ToSegment.z = 0;
                slopeDown.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == endWall) //if we hit the end wall case.
        {
            if (!mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                slopeDown.transform.position = ToSegment; // position setted.
            }
            else
            {
                // Mirrored after an end piece the slope draws one above the end piece; unmirrored
                // it keeps the default from the top.
                slopeDownSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f;
                ToSegment.z = 0;
                slopeDown.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == slopeImage) //if we hit the slope image case
        {
            // Slope after slope or stairs steps 1.93 and continues downward by 0.99 when
            // unmirrored. Example: previous at (20, 3) gives (21.93, 2.01).
            if(!mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y - 0.99f;
                ToSegment.z = 0;
                slopeDown.transform.position = ToSegment; // position setted.
            }
            else
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f;
                ToSegment.z = 0;
                slopeDown.transform.position = ToSegment; // position setted. 
            }
        }
        else if (getLastPreviousSprite.sprite == stairsImage) //when stairs image is at last game object
        {
            if (!mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y - 0.99f;
                ToSegment.z = 0;
                slopeDown.transform.position = ToSegment; // position setted.
            }
            else
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f;
                ToSegment.z = 0;
                slopeDown.transform.position = ToSegment; // position setted. 
            }
        }
        lastCreated = slopeDown;//last created game object are set as this child game object 

        AddCreateGameObjectToEnvironment(slopeDown); //but we have to add this child object to our environmental parent.
        ResetOffsetNow(); //refresh the offset to always want the input for vector 2
    }

    /// <summary>
    /// Builds an ascending slope from the same sprite as the down slope, flipped.
    /// </summary>
    public void CreateUpSlope()
    {
        GameObject getLast = lastCreated as GameObject;// we get here the last clicked game object
        SpriteRenderer getLastPreviousSprite = getLast.GetComponent<SpriteRenderer>(); //we got here the last clicked game object sprite

        //create a child object and set some values

        GameObject slopeUp = new GameObject();
        slopeUp.name = "Slope Up";
        SpriteRenderer slopeUpSp = slopeUp.AddComponent<SpriteRenderer>();
        slopeUpSp.sprite = slopeImage;
        slopeUpSp.sortingLayerName = "Floor";
        // The up slope always starts flipped. Example: default x scale 1 becomes -1 here.
        slopeUp.transform.localScale = new Vector3(slopeUp.transform.localScale.x * -1, slopeUp.transform.localScale.y, slopeUp.transform.localScale.z);

        if (mirrorThisCreation) //when create upslope image instead start and end the mirror case mirroric
        {
            // In mirror mode this flips back to 1, and every mirrored branch below flips again to
            // -1. A mirrored up slope ends with the same facing as an unmirrored one, at different
            // join distances.
            slopeUp.transform.localScale = new Vector3(slopeUp.transform.localScale.x * -1, slopeUp.transform.localScale.y, slopeUp.transform.localScale.z);
            slopeUpSp.sortingOrder = getLastPreviousSprite.sortingOrder - 1;
        }
        else
        {
            slopeUpSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
            
        }
        //Check the last game objects sprite and join it to the slope up wall part correctly.
        Vector3 ToSegment; //dont change any pivot changes at the bottom
        ToSegment = new Vector3();
        // Every up slope rises 0.99 from the previous piece in all branches, mirrored or not.
        if (getLastPreviousSprite.sprite == fullWall) //if we hit the full wall case.
        {
            if (!mirrorThisCreation)
            {
                // Unmirrored after a full wall the step is 6.75, while the mirrored case uses 7.2.
                ToSegment.x = getLast.transform.position.x + offset.x + 6.75f; // because of flipping the image have to move up vertical to join perfectly.
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f;
                ToSegment.z = 0;
                slopeUp.transform.position = ToSegment; // position setted.
            }
            else
            {
                slopeUp.transform.localScale = new Vector3(slopeUp.transform.localScale.x * -1, slopeUp.transform.localScale.y, slopeUp.transform.localScale.z);
                ToSegment.x = getLast.transform.position.x + offset.x + 7.2f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // because of flipping the image have to move up vertical to join perfectly.
                ToSegment.z = 0;
                slopeUp.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == startWall) //if we hit the starting wall case.
        {
            if (!mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;// because of pivot calcaulation have to move up vertical to join perfectly.
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f;
                ToSegment.z = 0;
                slopeUp.transform.position = ToSegment; // position setted.
            }
            else
            {
                slopeUp.transform.localScale = new Vector3(slopeUp.transform.localScale.x * -1, slopeUp.transform.localScale.y, slopeUp.transform.localScale.z);
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // because of flipping the image have to move up vertical to join perfectly.
                ToSegment.z = 0;
                slopeUp.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == middleWall) //if we hit the middle wall case.
        {
            if (!mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                 // because of pivot calcaulation have to move up vertical to join perfectly.
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; 
                ToSegment.z = 0;
                slopeUp.transform.position = ToSegment; // position setted.
            }
            else
            {
                slopeUp.transform.localScale = new Vector3(slopeUp.transform.localScale.x * -1, slopeUp.transform.localScale.y, slopeUp.transform.localScale.z);
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // because of flipping the image have to move up vertical to join perfectly.
                ToSegment.z = 0;
                slopeUp.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == endWall) //if we hit end wall case.
        {
            // Unmirrored after an end piece the step shortens to 1.7; mirrored it stays 2.15.
            if (!mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 1.7f; 
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // because of flipping the image have to move up vertical to join perfectly.
                ToSegment.z = 0;
                slopeUp.transform.position = ToSegment; // position setted.
            }
            else
            {
                slopeUp.transform.localScale = new Vector3(slopeUp.transform.localScale.x * -1, slopeUp.transform.localScale.y, slopeUp.transform.localScale.z);
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // because of flipping the image have to move up vertical to join perfectly.
                ToSegment.z = 0;
                slopeUp.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == slopeImage) //when slope image is at last game object
        {
            // Up slope after a slope or stairs keeps climbing. Example: previous at (20, 3) gives
            // (21.93, 3.99).
            if (!mirrorThisCreation)
            {

                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; 
                ToSegment.z = 0;
                slopeUp.transform.position = ToSegment; // position setted.
            }
            else 
            {
                slopeUp.transform.localScale = new Vector3(slopeUp.transform.localScale.x * -1, slopeUp.transform.localScale.y, slopeUp.transform.localScale.z);
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f;; 
                ToSegment.z = 0;
                slopeUp.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == stairsImage) //when stairs image is at last game object
        {
            if (!mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; 
                ToSegment.z = 0;
                slopeUp.transform.position = ToSegment; // position setted.
            }
            else 
            {
                slopeUp.transform.localScale = new Vector3(slopeUp.transform.localScale.x * -1, slopeUp.transform.localScale.y, slopeUp.transform.localScale.z);
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; 
                ToSegment.z = 0;
                slopeUp.transform.position = ToSegment; // position setted.
            }
        }
        lastCreated = slopeUp;//last created game object are set as this child game object 

        AddCreateGameObjectToEnvironment(slopeUp); //but we have to add this child object to our environmental parent.
        ResetOffsetNow(); //refresh the offset to always want the input for vector 2
    }
    /// <summary>
    /// Builds descending stairs. The placement and sort rules mirror CreateDownSlope branch for
    /// branch, with only the sprite different. That sprite difference makes these pieces Obstacle
    /// instead of Ground.
    /// </summary>
    public void CreateDownStairs()
    {
        GameObject getLast = lastCreated as GameObject;// we get here the last clicked game object
        SpriteRenderer getLastPreviousSprite = getLast.GetComponent<SpriteRenderer>(); //we got here the last clicked game object sprite

        //create a child object and set some values

        GameObject stairsDown = new GameObject();
        stairsDown.name = "Stairs Down";
        SpriteRenderer stairsDownSp = stairsDown.AddComponent<SpriteRenderer>();
        stairsDownSp.sprite = stairsImage;
        stairsDownSp.sortingLayerName = "Floor";

        if (mirrorThisCreation) //when create upslope image instead start and end the mirror case mirroric
        {
            stairsDown.transform.localScale = new Vector3(stairsDown.transform.localScale.x * -1, stairsDown.transform.localScale.y, stairsDown.transform.localScale.z);
            stairsDownSp.sortingOrder = getLastPreviousSprite.sortingOrder - 1;
        }
        else
        {
            stairsDownSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
        }
        //Check the last game objects sprite and join it to the stairs down part correctly.
        Vector3 ToSegment; //dont change any pivot changes at the bottom
        ToSegment = new Vector3();
        // Unmirrored after a full wall the stairs keep the wall's y; mirrored they rise 0.99 to
        // meet the flipped edge.
        if (getLastPreviousSprite.sprite == fullWall) //if we hit the full wall case.
        {
            if (!mirrorThisCreation) //joins seamlessly without a y change
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 7.2f; // y should change by hand
                ToSegment.y = getLast.transform.position.y + offset.y;
                ToSegment.z = 0;
                stairsDown.transform.position = ToSegment; // position setted.
            }
            else
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 7.2f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // because of flipping the image have to move up vertical to join perfectly.
                ToSegment.z = 0;
                stairsDown.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == startWall) //if we hit the starting wall case.
        {
            if (!mirrorThisCreation) //stairs should have 1 sort order larger than start wall
            {
                stairsDownSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y; // y should change by hand
                ToSegment.z = 0;
                stairsDown.transform.position = ToSegment; // position setted.
            }
            else //mirror cases need a y 0.99f becuase of the flip
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // y should change by hand
                ToSegment.z = 0;
                stairsDown.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == middleWall) //if we hit the middle wall case.
        {
            // After a middle piece the stairs draw one above it in both facings.
            if (!mirrorThisCreation) //stairs should have 1 sort order larger than middle wall
            {
                stairsDownSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y; // y should change by hand
                ToSegment.z = 0;
                stairsDown.transform.position = ToSegment; // position setted.
            }
            else //mirror cases need a y 0.99f becuase of the flip
            {
                stairsDownSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // y should change by hand
                ToSegment.z = 0;
                stairsDown.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == endWall) //if we hit end wall case.
        {
            if (!mirrorThisCreation) 
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y; // y should change by hand
                ToSegment.z = 0;
                stairsDown.transform.position = ToSegment; // position setted.
            }
            else 
            {
                // Mirrored after an end piece the stairs draw one above; unmirrored they keep the
                // default plus one.
                stairsDownSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // y should change by hand
                ToSegment.z = 0;
                stairsDown.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == slopeImage) //when slope image is at last game object
        {
            // After slopes or stairs, unmirrored stairs drop 0.99 and mirrored ones rise 0.99,
            // each with a 1.93 step.
            if (!mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y - 0.99f; // y should change by hand
                ToSegment.z = 0;
                stairsDown.transform.position = ToSegment; // position setted.
            }
            else
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // y should change by hand
                ToSegment.z = 0;
                stairsDown.transform.position = ToSegment; // position setted. 
            }
        }
        else if (getLastPreviousSprite.sprite == stairsImage) //when stairs image is at last game object
        {
            if (!mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y - 0.99f; // y should change by hand
                ToSegment.z = 0;
                stairsDown.transform.position = ToSegment; // position setted.
            }
            else
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // y should change by hand
                ToSegment.z = 0;
                stairsDown.transform.position = ToSegment; // position setted. 
            }
        }
        lastCreated = stairsDown;//last created game object are set as this child game object 

        AddCreateGameObjectToEnvironment(stairsDown); //but we have to add this child object to our environmental parent.
        ResetOffsetNow(); //refresh the offset to always want the input for vector 2
    }
    /// <summary>
    /// Builds ascending stairs. As with the up slope, they start flipped, and mirror mode flips
    /// twice so the final facing matches the unmirrored piece.
    /// </summary>
    public void CreateUpStairs()
    {
        GameObject getLast = lastCreated as GameObject; // we get here the last clicked game object
        SpriteRenderer getLastPreviousSprite = getLast.GetComponent<SpriteRenderer>(); //we got here the last clicked game object sprite

        //create a child object and set some values

        GameObject stairsUp = new GameObject();
        stairsUp.name = "Stairs Up";
        SpriteRenderer stairsUpSp = stairsUp.AddComponent<SpriteRenderer>();
        stairsUpSp.sprite = stairsImage;
        stairsUpSp.sortingLayerName = "Floor";
        
        // Example: x scale 1 becomes -1 here. In mirror mode it becomes 1 at the next flip and -1
        // again inside the chosen branch.
        stairsUp.transform.localScale = new Vector3(stairsUp.transform.localScale.x * -1, stairsUp.transform.localScale.y, stairsUp.transform.localScale.z);

        if (mirrorThisCreation) //when create upslope image instead start and end the mirror case mirroric
        {
            stairsUp.transform.localScale = new Vector3(stairsUp.transform.localScale.x * -1, stairsUp.transform.localScale.y, stairsUp.transform.localScale.z);
            stairsUpSp.sortingOrder = getLastPreviousSprite.sortingOrder - 1;
        }
        else
        {
            stairsUpSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
        }
        //Check the last game objects sprite and join it to the stairs up part correctly.
        Vector3 ToSegment; //dont change any pivot changes at the bottom
        ToSegment = new Vector3();
        // Every up-stairs join rises 0.99. Steps are 6.75 or 7.2 after a full wall, 2.15 after
        // start and middle pieces, 1.7 or 2.15 after an end piece, and 1.93 after slopes or
        // stairs.
        if (getLastPreviousSprite.sprite == fullWall) //if we hit the full wall case.
        {
            if (!mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 6.75f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // because of flipping the image have to move up vertical to join perfectly.
                ToSegment.z = 0;
                stairsUp.transform.position = ToSegment; // position setted.
            }
            else
            {
                stairsUp.transform.localScale = new Vector3(stairsUp.transform.localScale.x * -1, stairsUp.transform.localScale.y, stairsUp.transform.localScale.z);
                ToSegment.x = getLast.transform.position.x + offset.x + 7.2f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // because of flipping the image have to move up vertical to join perfectly.
                ToSegment.z = 0;
                stairsUp.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == startWall) //if we hit the starting wall case.
        {
            if (!mirrorThisCreation) 
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // because of flipping the image have to move up vertical to join perfectly.
                ToSegment.z = 0;
                stairsUp.transform.position = ToSegment; // position setted.
            }
            else
            {
                stairsUp.transform.localScale = new Vector3(stairsUp.transform.localScale.x * -1, stairsUp.transform.localScale.y, stairsUp.transform.localScale.z);
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // because of flipping the image have to move up vertical to join perfectly.
                ToSegment.z = 0;
                stairsUp.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == middleWall) //if we hit the middle wall case.
        {
            if (!mirrorThisCreation) 
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f;
                ToSegment.z = 0;
                stairsUp.transform.position = ToSegment; // position setted.
            }
            else
            {
                // Mirrored after middle or end pieces the stairs draw one above the previous
                // piece, overriding the minus one from the mirror step.
                stairsUpSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
                stairsUp.transform.localScale = new Vector3(stairsUp.transform.localScale.x * -1, stairsUp.transform.localScale.y, stairsUp.transform.localScale.z);
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // because of flipping the image have to move up vertical to join perfectly.
                ToSegment.z = 0;
                stairsUp.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == endWall) //if we hit end wall case.
        {
            if (!mirrorThisCreation)
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 1.7f; // because of pivot calcaulation have to move up vertical to join perfectly.
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f;
                ToSegment.z = 0;
                stairsUp.transform.position = ToSegment; // position setted.
            }
            else
            {
                stairsUpSp.sortingOrder = getLastPreviousSprite.sortingOrder + 1;
                stairsUp.transform.localScale = new Vector3(stairsUp.transform.localScale.x * -1, stairsUp.transform.localScale.y, stairsUp.transform.localScale.z);
                ToSegment.x = getLast.transform.position.x + offset.x + 2.15f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // y should change by hand
                ToSegment.z = 0;
                stairsUp.transform.position = ToSegment; // position setted.
            }
        }
        else if (getLastPreviousSprite.sprite == slopeImage) //when slope image is at last game object
        {
            if (!mirrorThisCreation) 
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // y should change by hand
                ToSegment.z = 0;
                stairsUp.transform.position = ToSegment; // position setted.
            }
            else
            {
                stairsUp.transform.localScale = new Vector3(stairsUp.transform.localScale.x * -1, stairsUp.transform.localScale.y, stairsUp.transform.localScale.z);
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // y should change by hand
                ToSegment.z = 0;
                stairsUp.transform.position = ToSegment; // position setted. 
            }
        }
        else if (getLastPreviousSprite.sprite == stairsImage) //when stairs image is at last game object
        {
            if (!mirrorThisCreation) 
            {
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // y should change by hand
                ToSegment.z = 0;
                stairsUp.transform.position = ToSegment; // position setted.
            }
            else
            {
                stairsUp.transform.localScale = new Vector3(stairsUp.transform.localScale.x * -1, stairsUp.transform.localScale.y, stairsUp.transform.localScale.z);
                ToSegment.x = getLast.transform.position.x + offset.x + 1.93f;
                ToSegment.y = getLast.transform.position.y + offset.y + 0.99f; // y should change by hand
                ToSegment.z = 0;
                stairsUp.transform.position = ToSegment; // position setted. 
            }
        }
        lastCreated = stairsUp;//last created game object are set as this child game object 

        AddCreateGameObjectToEnvironment(stairsUp); //but we have to add this child object to our environmental parent.
        ResetOffsetNow(); //refresh the offset to always want the input for vector 2
    }

    /// <summary>
    /// Appends fifty random pieces, each joined to the one before through lastCreated. Pieces
    /// refused by a join rule are skipped, so fewer than fifty may be added.
    /// </summary>
    public void RandomlyGenerateLevel()
    {
        for(int a=0;a<50;a++)
        {
            // The integer overload of Random.Range excludes the upper bound, so this yields 0 to
            // 7, one per Create method.
            switch (Random.Range(0,8))
            {
                case 0:
                    CreateFullWall();
                    break;
                case 1:
                    CreateWallStart();
                    break;
                case 2:
                    CreateWallMiddle();
                    break;
                case 3:
                    CreateWallEnd();
                    break;
                case 4:
                    CreateDownSlope();
                    break;
                case 5:
                    CreateUpSlope();
                    break;
                case 6:
                    CreateDownStairs();
                    break;
                case 7:
                    CreateUpStairs();
                    break;
                default:
                    Debug.Log("out of case statement");
                    break;
            }
        }
    }

    /// <summary>
    /// Shifts the reference piece and every later sibling under "All Floors" along x. Earlier
    /// pieces stay put, so the gap opens or closes at the reference.
    /// </summary>
    public void MoveGameObjects()
    {
        if(refferenceGameObject == null)
        {
            Debug.Log("refference game object is null");
            return;
        }
        // The reference is matched against children by object identity, not by name or position.
        GameObject go = refferenceGameObject as GameObject;
        GameObject getParent = GameObject.Find("All Floors");
        int count = getParent.transform.childCount;
        int getIndex=count;
        // The loop runs to the end without breaking, so the last matching index is used; a
        // reference that is not a floor piece moves nothing.
        for(int a=0;a<count;a++)
        {
            if(getParent.transform.GetChild(a).gameObject == go)
            {
                getIndex = a;
            }
        }
        // Example: five children, reference at index 2 and x value 3 move children 2, 3 and 4
        // right by 3 units. Y and z are kept.
        for (int a = getIndex; a < count; a++)
        {
            GameObject getChildOne = getParent.transform.GetChild(a).gameObject;
            getChildOne.transform.position = new Vector3(getChildOne.transform.position.x + refferenceXvalue, getChildOne.transform.position.y, getChildOne.transform.position.z);
        }
        // Clearing both fields here means a repeat call logs the null reference and returns
        // without moving anything.
        if(resetRefferenceAfterMoving)
        {
            refferenceGameObject = null;
            refferenceXvalue = 0;
        }
    }
}
