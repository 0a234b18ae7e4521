/*
 * Moves an enemy along x on each physics step and handles its trigger hits. At Start, a score of
 * zero becomes 10, and ic is set to the direction sign (1 or -1), which OnCallChangeIc flips.
 * OnActWall and OnDeActWall switch between normal movement and a slide that moves x left by 0.2
 * each step. Only "air" enemies react to triggers. OnCreepDie pushes the enemy to z = -1, asks
 * GameManagement for a sound and sets its graphic's row to 1. OnDestroySelf awards combo and
 * score, spawns a pickup and removes the enemy, and the enemy also destroys itself once x is -8 or
 * less.
 */
using UnityEngine;

public class ControlEnemy : MonoBehaviour 
{
    public string typeEnemy;
    public GameObject graphicE;
    public GameObject point;
    public float speedMove;
    public int score;
    private bool onWall;
    private int  ic;
    private float slideX;
	void Start () 
    {
        if (score==0)
        {
            score = 10;
        }
        ic = 1;
	}
    void OnDestroyNow()
    {
        Destroy(gameObject);
    }
    void OnTriggerEnter(Collider other)
    {
        if (typeEnemy == "air")
        {
            if (other.tag == "player")
            {
                // Only the player is told of the hit; the enemy itself stays unchanged.
                other.SendMessage("OnGetEnemy");
            }
            else if (other.tag == "mele")
            {
                OnCreepDie();
            }
            else if (other.tag == "ranger")
            {
                OnCreepDie();
                // A ranger collider destroys itself as well as killing the creep.
                other.SendMessage("OnDestroySelf");
            }
			else if (other.tag == "rotate")
			{
				OnCreepDie();

			}
        }
    }
    void OnActWall()
    {
        onWall = true;
    }
    void OnDeActWall()
    {
        onWall = false;
    }
    void OnCallChangeIc()
    {
        // Since ic is only ever 1 or -1, this swaps it: 1 becomes -1 and -1 becomes 1.
        if (ic<0)
        {
            ic = 1;
        }
        else
        {
            ic = -1;
        }
    }
	void FixedUpdate () 
    {
        if (transform.position.x >-8)
        {
            if (onWall != true)
            {
                transform.Translate(ic * speedMove, 0, 0);
            }
            else
            {
                 // If something else moved the object, slideX is synced to the real x first; for
                 // example, x = 3.0 gives slideX 3.0 and then 2.8.
                 if (slideX != transform.position.x)
                {
                    slideX = transform.position.x;
                }
                slideX -= 0.2f;
                transform.position = new Vector3(slideX, transform.position.y, transform.position.z);
            }
        }
        else
        {
            Destroy(this.gameObject);
        }
	}
    public void OnDestroySelf()
    {
        GameObject.Find("GameManagement").SendMessage("OnSetCombo");
        // The score is passed as the message argument for GameManagement to add.
        GameObject.Find("GameManagement").SendMessage("OnAddScores", score);
        GameObject pickup = (GameObject)Instantiate(point, new Vector3(transform.position.x, transform.position.y, 0), point.transform.rotation);
        pickup.SendMessage("OnAutoSendPlayer");
        Destroy(this.gameObject);
    }

    public void OnCreepDie()
    {
        OnMoveZ();
        GameObject.Find("GameManagement").SendMessage("INeedAudioCreepDie", typeEnemy);
        graphicE.SendMessage("OnSetRowNumber",1);
    }
    public void OnMoveZ()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, -1);
    }
}
