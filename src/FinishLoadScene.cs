/*
 * Relays a tween-finished call to the static SceneLoaded event, raising it only when a handler is
 * subscribed.
 */
using UnityEngine;

public class FinishLoadScene : MonoBehaviour {

	public delegate void VoidDelegate();

    public static event VoidDelegate SceneLoaded;

    public static void SceneLoadedEvent()
    {
        if (SceneLoaded != null)
        {
            SceneLoaded();
        }
    }

	public void TweenFinished(){
		SceneLoadedEvent();
	}
}
