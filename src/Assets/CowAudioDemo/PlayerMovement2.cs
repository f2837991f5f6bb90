/*
 * Reads W/A/S/D every frame into a vertical and a horizontal direction and feeds them to the
 * Animator. It shows movement by writing accumulated positions and per-frame speeds into a
 * material, not by moving the transform. Start must run first, because it caches the Animator,
 * seeds the offsets and allocates both arrays.
 */
using UnityEngine;

public class PlayerMovement2 : MonoBehaviour
{
    private Animator playerAnimator;
    public Vector2 velocita;
    private float velocitaAnimation;
    Vector2 position;
    /// <summary>
    /// Index 0 is vertical (w = 1, s = -1) and index 1 is horizontal (d = 1, a = -1), so each entry
    /// is -1, 0 or 1.
    /// </summary>
    private float[] movimento;
    /// <summary>
    /// Keeps the last nonzero direction, so idle animations face the way the player last moved.
    /// </summary>
    private float[] LastMove;
    private bool playerMoving;
    public Material m;

    void Start()
    {
        playerAnimator = GetComponent<Animator>();
        velocitaAnimation = 0.75f;
        position = new Vector2(0.2520446f, 0);
        m.SetFloat("_VerticalPosition", -0.4425806f);
        movimento = new float[2];
        movimento[0] = 0;
        movimento[1] = 0;
        LastMove = new float[2];
    }

    void Update()
    {
        if (Input.GetKey("w"))//move up
        {
            movimento[0] = 1;
        }
        // Checked after w, so holding both w and s gives -1.
        if (Input.GetKey("s"))//move down
        {
            movimento[0] = -1;
        }
        if (!Input.GetKey("w") && !Input.GetKey("s"))
        {
            movimento[0] = 0;
        }
        if (Input.GetKey("d"))//move right
        {
            movimento[1] = 1;
        }
        if (Input.GetKey("a"))//move left
        {
            movimento[1] = -1;
        }
        if (!Input.GetKey("a") && !Input.GetKey("d"))
        {
            movimento[1] = 0;
        }
        if (movimento[0] != 0 || movimento[1] != 0)
        {
            LastMove[0] = movimento[0];
            LastMove[1] = movimento[1];
        }
        if (Input.GetKey("w") || Input.GetKey("s") || Input.GetKey("a") || Input.GetKey("d"))
        {
            playerMoving = true;
        }
        else
        {
            playerMoving = false;
        }
        playerAnimator.SetFloat("MoveY", movimento[0]);
        playerAnimator.SetFloat("LastMoveY", LastMove[0]);
        playerAnimator.SetFloat("MoveX", movimento[1]);
        playerAnimator.SetFloat("LastMoveX", LastMove[1]);
        playerAnimator.SetFloat("Velocita", velocitaAnimation);
        playerAnimator.SetBool("PlayerMoving", playerMoving);
        // Advances once per frame with no frame-time scaling; for example, velocita.x of 0.01 held
        // right for 10 frames adds 0.1.
        position.x += movimento[1] * velocita.x;
        position.y += movimento[0] * velocita.y;
        m.SetFloat("_HorizontalPosition", position.x);
        // Adds onto the material's own current value, which Start seeded, so it drifts apart from
        // position.y.
        m.SetFloat("_VerticalPosition", m.GetFloat("_VerticalPosition") + movimento[0] * velocita.y);

        m.SetFloat("_VerticalSpeed", movimento[0] * velocita.y);
        m.SetFloat("_VerticalTotalPosition", position.y);
        m.SetFloat("_HorizontalSpeed", movimento[1] * velocita.x);
    }


}
