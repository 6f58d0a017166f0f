/*
 * Empty virtual hooks for hint components; each subclass overrides only the steps it needs, and
 * the rest do nothing.
 */
using UnityEngine;

public class Ihint : MonoBehaviour
{
    public virtual void OnInit(MonoBehaviour mgr)
    {	

    }

    public virtual void SetSprite(string bgSprite, string foreSprite, UIAtlas atlas)
    {

    }

    public virtual void OnEnter(float time = 1.0f)
    {

    }

    public virtual void OnExit()
    {

    }

    public virtual void OnForceStop()
    {

    }
}
