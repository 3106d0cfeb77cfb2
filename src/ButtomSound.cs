/*
 * Plays UI sound effects on the SE source and manages looping lobby music on the BGM source. While
 * OREGAGANDAMDA is true, Update starts the music in the scene named "Lobby" if nothing is playing,
 * and stops it in any other scene. Each effect method swaps SE's clip before playing, which cuts
 * off any effect still sounding.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtomSound : MonoBehaviour {

    public AudioSource BGM;
    public AudioSource SE;

    public AudioClip OnMouceaudio;
    public AudioClip ClickMouceaudio;
    public AudioClip Cancellaudio;
    public AudioClip Writeaudio;
    public AudioClip LobbyBGM;//BGM

    public bool OREGAGANDAMDA = false;

    void Start () 
    {
        BGM.clip = LobbyBGM;
	}
	
	void Update () 
    {
        if(OREGAGANDAMDA == true)
        {
            // The two scene checks exclude each other, so at most one of these calls acts in a
            // frame.
            StartLobbyBGM();
            EndLobbyBGM();
        }
	}

    public void OnMouseEnter()
    {
        SE.clip = OnMouceaudio;
        SE.Play();
    }

    public void OnClick()
    {
        SE.clip = ClickMouceaudio;
        SE.Play();
    }
    public void Cancell()
    {
        SE.clip = Cancellaudio;
        SE.Play();
    }
    public void Write()
    {
        SE.clip = Writeaudio;
        SE.Play();
    }

    public void StartLobbyBGM()
    {
        if (BGM.isPlaying == false)
        {
            if (SceneManager.GetActiveScene().name == "Lobby")
            {
                BGM.Play();
                BGM.loop = true;
            }
        }
    }

    public void EndLobbyBGM()
    {
        if (SceneManager.GetActiveScene().name != "Lobby")
        {
                BGM.Stop();
        }
    }
}
