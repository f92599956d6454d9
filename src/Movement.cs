/*
 * Drives a rider that moves forward in timed pushes and jumps, using on-screen buttons or the
 * arrow keys. Each frame, Update clamps horizontal speed while the shared isStarted flag is set.
 * It then casts a short ray down and uses the tag it hits to decide whether the rider is grounded,
 * on a rail or airborne, which sets gravity, rail state and the shine object. Pushes and jumps
 * only act when that check allows control. Jumps and rail entries are reported to
 * MainCamPlayScreen, and MakeDead spends a stored life or fails the level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Movement : MonoBehaviour {

    /// <summary>
    /// Static, so every Movement shares it; Update applies the speed and rail rules only while it
    /// is true, and both Start and MakeDead clear it.
    /// </summary>
    public static bool isStarted = false;
    public GameObject moveBtn;
    public GameObject jumpBtn;
    Animator m_animator;
    public AnimationClip Jump1;
    public AnimationClip Jump2;
    public AnimationClip Jump3;
    public AnimationClip MoveClip;

    Rigidbody2D m_rigidbody;
    bool m_isJumping;
    /// <summary>
    /// True from the start of a push until StopPushing runs, so a repeated MoveStart adds no extra
    /// speed while a push is under way.
    /// </summary>
    bool m_isPushing;
    public bool m_IsOnRail;
    /// <summary>
    /// Captured once when the rider enters a rail, as the horizontal speed plus one, and then held
    /// for as long as the rider stays on the rail.
    /// </summary>
    public float m_RailSpeed;

    public static bool isDead;

    public float m_MovementSpeed = 4.0f;
    public float m_JumpForce = 15.0f;

    private bool m_AbleToMove = true;

    public Sprite slopeEndImage;

    public float minimumSpeed = 4.0f;
    public float maximumSpeed = 15.0f;

    bool canLongJump = false;

    MainCamPlayScreen mcps;

    /// <summary>
    /// Assigned by RailDetector in its Start; Update switches it on when a rail is entered and off
    /// over anything else.
    /// </summary>
    [HideInInspector]
    public GameObject shine;

    public float tempMultiplierForUpSlopeJump = 1.5f;

    // Use this for initialization
    void Start () {
        isStarted = false;
        isDead = false;
        m_animator = GetComponent<Animator>();
        m_rigidbody = GetComponent<Rigidbody2D>();
        mcps = Camera.main.GetComponent<MainCamPlayScreen>();
	}

    // Update is called once per frame
    void Update()
    {
        // Speeds at or below minimumSpeed are raised to it, and speeds at or above maximumSpeed
        // are cut to it; with 4 and 15, a speed of 3 becomes 4 and 18 becomes 15, and vertical
        // speed is kept.
        if (isStarted)
        {
            //MovementSpeed Control
            if (m_rigidbody.velocity.x <= minimumSpeed)
            {
                m_rigidbody.velocity = new Vector2(minimumSpeed, m_rigidbody.velocity.y);
            }
            if (m_rigidbody.velocity.x >= maximumSpeed)
            {
                m_rigidbody.velocity = new Vector2(maximumSpeed, m_rigidbody.velocity.y);
            }

            //Rail Behaviour
            if (m_IsOnRail == true)
            {
                // This runs after the clamps, so on a rail the body ends the frame at m_RailSpeed
                // even when that is above maximumSpeed.
                m_animator.SetBool("OnRail", true);
                if (m_rigidbody.velocity.x != m_RailSpeed)
                    m_rigidbody.velocity = new Vector2(m_RailSpeed, m_rigidbody.velocity.y);
            }
            else if (m_IsOnRail == false)
            {
                m_animator.SetBool("OnRail", false);
            }
        }

        KeyBoardControlls();

        // Ök Pozisyonunu Belirle
        Vector3 start = this.transform.position;
        Vector3 dir = new Vector3(0, -1, 0);

        // Ray'i Çiz
        RaycastHit2D hit = Physics2D.Raycast(start, dir, 0.5f);
        Debug.DrawRay(start, dir, Color.blue);

        if (hit.collider != null)
        {
            // Ground and Rail both restore normal gravity and allow control; any other tag counts
            // as airborne with triple gravity, the same as no hit at all.
            switch (hit.collider.gameObject.tag)
            {
                case "Ground":
                    m_AbleToMove = true;
                    m_isJumping = false;
                    m_rigidbody.gravityScale = 1.0f;
                    m_IsOnRail = false;
                    shine.SetActive(false);
                    break;
                case "Rail":
                    m_AbleToMove = true;
                    m_isJumping = false;
                    m_rigidbody.gravityScale = 1.0f;
                    // The entry steps run only on the first frame on a rail: the shine, the
                    // camera's slide report and the rail speed; entering at 6 sets m_RailSpeed to
                    // 7.
                    if (!m_IsOnRail)
                    {
                        m_IsOnRail = true;
                        shine.SetActive(true);
                        Camera.main.GetComponent<MainCamPlayScreen>().SlidePerformed();
                        m_RailSpeed = m_rigidbody.velocity.x+1;
                    }
                    canLongJump = hit.collider.gameObject.transform.localScale.x < 0.0f;
                    break;
                default:
                    m_AbleToMove = false;
                    m_isJumping = true;
                    m_rigidbody.gravityScale = 3.0f;
                    m_IsOnRail = false;
                    shine.SetActive(false);
                    break;
            }
            // For any hit object with a SpriteRenderer, a long jump is allowed only over the
            // slopeEndImage sprite, which overrides the rail's scale test; objects without one
            // keep the earlier value.
            SpriteRenderer tempSpriteRenderer = hit.collider.gameObject.GetComponent<SpriteRenderer>();
            if (tempSpriteRenderer != null)
                canLongJump = tempSpriteRenderer.sprite == slopeEndImage;

        }
        else
        {
            m_AbleToMove = false;
            m_isJumping = true;
            m_rigidbody.gravityScale = 3.0f;
            m_IsOnRail = false;
            shine.SetActive(false);
        }
    }

    void KeyBoardControlls()
    {
        if(Input.GetKeyDown(KeyCode.RightArrow))
        {
            MoveButtonClicked();
        }
        if(Input.GetKeyUp(KeyCode.RightArrow))
        {
            MoveButtonReleased();
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            JumpButtonClicked();
        }
        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            JumpButtonReleased();
        }
    }

    public void MoveButtonClicked()
    {
        moveBtn.transform.localScale = new Vector3(0.3f, 0.3f,0.3f);
        // Pushes at once, then every 1.25 clip lengths until release; with a 0.8 s clip that is
        // every 1.0 s, and each push ends after 0.6 s, so the next repeat can push again.
        InvokeRepeating("MoveStart", 0.0f, MoveClip.length*1.25f);
    }
    public void JumpButtonClicked()
    {
        jumpBtn.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        JumpButton();
    }
    public void MoveButtonReleased()
    {
        moveBtn.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        CancelInvoke("MoveStart");
    }
    public void JumpButtonReleased()
    {
        jumpBtn.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
    }

    public void MakeDead()
    {
        SoundManager.PlayDieSound();
        isDead = true;
        // The run stops too, so the speed rules in Update don't push the dead rider on.
        isStarted = false;
        m_rigidbody.velocity = new Vector2(0.0f, 0.0f);
        m_animator.SetTrigger("Dead");
        m_AbleToMove = false;
        GetComponent<BoxCollider2D>().enabled = false;
        // Lives default to 3 when none are stored; with 2 left, one is spent and the rider returns
        // to the last checkpoint a second later, while dying with 1 left fails the level.
        if (PlayerPrefs.GetInt("CurrentLives",3)>1)
        {
            int temp = PlayerPrefs.GetInt("CurrentLives", 3);
            temp--;
            PlayerPrefs.SetInt("CurrentLives", temp);
            Invoke("GoToLastCheckPoint", 1.0f);
        }
        else
        {
            mcps.LevelFailed();
        }
    }

    void GoToLastCheckPoint()
    {
        mcps.StartFromLastCheckPoint();
    }

    public void RestartLevel()
    {
        // Reloads the active scene by name; Start then clears both static flags.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void MoveStart()
    {
        // Called on every repeat from MoveButtonClicked, but it only pushes while the rider is
        // grounded and alive.
        if (m_AbleToMove && !m_isJumping && !isDead)
        {
            m_animator.SetBool("isMoving", true);
            PushForward();
        }
    }

    void PushForward()
    {
        if(!m_isPushing)
        {
            SoundManager.PlayPushForwardSound();
            m_isPushing = true;
            m_rigidbody.velocity = m_rigidbody.velocity + new Vector2(m_MovementSpeed, 0);
        }
        float stopAfterThisTime = MoveClip.length*0.75f;
        Invoke("StopPushing", stopAfterThisTime);
    }

    void StopPushing()
    {
        m_isPushing = false; 
        m_animator.SetBool("isMoving", false);
    }

    void JumpButton()
    {
        if (m_AbleToMove && !m_isJumping && !isDead)
        {
            Jump();
        }
    }

    void Jump()
    {
        if (canLongJump)
        {
            // The multiplier scales both components; with x at 8, m_JumpForce at 15 and a
            // multiplier of 1.5, the velocity becomes (12, 22.5).
            m_rigidbody.velocity = new Vector2(m_rigidbody.velocity.x, m_JumpForce)*tempMultiplierForUpSlopeJump;
        }
        else
        {
            m_rigidbody.velocity = new Vector2(m_rigidbody.velocity.x, m_JumpForce);
        }
        
        SoundManager.PlayJumpSound();

        // The int overload excludes the upper bound, so this picks 0, 1 or 2, one for each trick
        // animation and camera report.
        int tempRandomNumberForAnimation = Random.Range(0, 3);

        switch (tempRandomNumberForAnimation)
        {
            case 0:
                m_animator.SetTrigger("Jump_1");
                mcps.OlliePerformed();
                break;
            case 1:
                m_animator.SetTrigger("Jump_2");
                mcps.ShoveItPerformed();
                break;
            case 2:
                m_animator.SetTrigger("Jump_3");
                mcps.KickFlipPerformed();
                break;
            default:
                break;
        }
    }
}
