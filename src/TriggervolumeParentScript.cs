/*
 * Base trigger volume that reacts only to the Player tag and only while isEnabled. Entering sets
 * playerOneIn and calls the OnEnter hook, leaving clears it and calls OnExit, and destroyOnEnter
 * removes the object after either hook runs.
 */
using UnityEngine;

public class TriggervolumeParentScript : BaseObjectScript
{
    protected bool playerOneIn;
    public bool destroyOnEnter;
    protected bool isEnabled = true;

    protected virtual void OnEnter()
    {

    }

    protected virtual void OnExit()
    {

    }

    public override void ResetObject()
    {
        playerOneIn = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag != "Player")
            return;

        if (!isEnabled)
            return;

        playerOneIn = true;
        OnEnter();

        if (destroyOnEnter)
            Destroy(gameObject);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag != "Player")
            return;

        if (!isEnabled)
            return;

        playerOneIn = false;
        OnExit();

        if (destroyOnEnter)
            Destroy(gameObject);
    }
}
