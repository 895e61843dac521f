// Nivel_1's player character: runs, jumps, turns, and restarts the level on a sudden collision.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets._2D
{
    public class PlatformerCharacter2D : MonoBehaviour
    {
        public float maxSpeed = 5f;
        public float jumpSpeed = 8f;

        public void Move(float move, bool crouch, bool jump)
        {
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            Vector3 p = transform.position;
            // Probes 0.05 below the bottom edge: a 1-high box at y 0.5 tests (x, −0.05), just
            // inside the ground.
            bool grounded = Physics2D.OverlapPoint(new Vector2(p.x, p.y - GetComponent<BoxCollider2D>().size.y / 2 - 0.05f)) != null;
            // Horizontal speed is replaced on every call, e.g. move 1 gives 5; vertical speed is
            // kept unless jumping while grounded.
            body.velocity = new Vector2(move * maxSpeed, jump && grounded ? jumpSpeed : body.velocity.y);
            Vector3 scale = transform.localScale;
            // Flips scale.x only when moving against the current facing; move 0 keeps it.
            if (move != 0 && move > 0 != scale.x > 0)
            {
                scale.x = -scale.x;
                transform.localScale = scale;
            }
        }

        public void CheckSuddenCollision(Collider2D other)
        {
            if (other.IsTouching(GetComponent<Collider2D>()))
            {
                // Reloading the active scene reruns its builder and restarts the level.
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }
    }
}
