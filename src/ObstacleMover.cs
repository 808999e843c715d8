/*
 * Moves an obstacle back and forth between start and end coordinates on each axis that has a
 * nonzero force. Start sets the rigidbody velocity to (xforce, yforce). When a moving axis passes
 * its end, Update negates that axis's velocity and sets isReversing; once the start is passed
 * again it restores the original velocity. The sign of each force decides whether passing a limit
 * means going above it or below it.
 */
using UnityEngine;

public class ObstacleMover : MonoBehaviour {
    public float xforce;
    public float yforce;
    public float xStart;
    public float xEnd;
    public float yStart;
    public float yEnd;

    public bool isReversing;
	// Use this for initialization
	void Start () {
        Vector2 force = new Vector2(xforce, yforce);
        rigidbody2D.velocity = force;
        isReversing = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (!isReversing)
        {
            // An axis with zero force is never tested, so its limits have no effect.
            if (xforce != 0)
            {
                if (xforce > 0)
                {
                    // Example: xforce 2, xStart 0, xEnd 5 moves right at 2 until x reaches 5, then
                    // left at -2 until x is back to 0 or less.
                    if (transform.position.x >= xEnd)
                    {
                        // Only the x component is replaced; the current y velocity is kept, so
                        // vertical motion carries on.
                        Vector2 force = new Vector2(-xforce, rigidbody2D.velocity.y);
                        rigidbody2D.velocity = force;
                        isReversing = true;
                    }
                }
                else
                {
                    if (transform.position.x <= xEnd)
                    {
                        Vector2 force = new Vector2(-xforce, rigidbody2D.velocity.y);
                        rigidbody2D.velocity = force;
                        isReversing = true;
                    }
                }
            }
            // Both axes share isReversing: the axis that reaches its end first reverses only
            // itself and flips the flag, after which the other axis is checked against its start
            // limit.
            if (yforce != 0)
            {
                if (yforce > 0)
                {
                    if (transform.position.y >= yEnd)
                    {
                        Vector2 force = new Vector2(rigidbody2D.velocity.x, -yforce);
                        rigidbody2D.velocity = force;
                        isReversing = true;
                    }
                }
                else
                {
                    if (transform.position.y <= yEnd)
                    {
                        Vector2 force = new Vector2(rigidbody2D.velocity.x, -yforce);
                        rigidbody2D.velocity = force;
                        isReversing = true;
                    }
                }
            }
        }
        else
        {
            // On the return leg the comparisons are mirrored: a positive force waits for the
            // position to drop to the start, a negative one for it to rise to it.
            if (xforce != 0)
            {
                if (xforce > 0)
                {
                    if (transform.position.x <= xStart)
                    {
                        Vector2 force = new Vector2(xforce, rigidbody2D.velocity.y);
                        rigidbody2D.velocity = force;
                        isReversing = false;
                    }
                }
                else
                {
                    if (transform.position.x >= xStart)
                    {
                        Vector2 force = new Vector2(xforce, rigidbody2D.velocity.y);
                        rigidbody2D.velocity = force;
                        isReversing = false;
                    }
                }
            }
            if (yforce != 0)
            {
                if (yforce > 0)
                {
                    if (transform.position.y <= yStart)
                    {
                        Vector2 force = new Vector2(rigidbody2D.velocity.x, yforce);
                        rigidbody2D.velocity = force;
                        isReversing = false;
                    }
                }
                else
                {
                    if (transform.position.y >= yStart)
                    {
                        Vector2 force = new Vector2(rigidbody2D.velocity.x, yforce);
                        rigidbody2D.velocity = force;
                        isReversing = false;
                    }
                }
            }
        }
	}
}
