/*
 * Quits the running application whenever OnClickExit is called.
 */
using UnityEngine;

public class Exit : MonoBehaviour {

    public void OnClickExit()
    {
        Application.Quit();
    }
}
