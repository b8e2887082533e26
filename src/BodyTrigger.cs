/*
 * Tracks race flags through a static instance. A collision with a LostCollider-tagged object sets
 * lost, and entering a StartTrigger or Finish trigger sets started or finish. Nothing here sets a
 * flag back to false after Start.
 */
using UnityEngine;

public class BodyTrigger : MonoBehaviour
{

    private bool finish = false;
    private bool lost = false;
    private bool started = true;
    public static BodyTrigger instanceBodyTrigger;

    public bool GetFinishBool()
    {
        return instanceBodyTrigger.finish;
    }
    public bool GetStartedBool()
    {
        return instanceBodyTrigger.started;
    }
    public bool GetLostBool()
    {
        return instanceBodyTrigger.lost;
    }

    void Start()
    {
        // Resets started even though its initializer says true, so only the start trigger sets it.
        instanceBodyTrigger.finish = false;
        instanceBodyTrigger.started = false;
    }

    void Awake()
    {
        instanceBodyTrigger = this;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "LostCollider")
        {
            instanceBodyTrigger.lost = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "StartTrigger")
        {
            if(!instanceBodyTrigger.started)
                instanceBodyTrigger.started = true;
        }
        else if(other.gameObject.tag == "Finish")
        {
            if(!instanceBodyTrigger.finish)
                instanceBodyTrigger.finish = true;
        }
    }
}
