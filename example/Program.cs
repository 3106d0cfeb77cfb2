// The example host: does Unity's part for one short match, frame by frame on the stand-in in stubs/.
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Application.Quit in the stub only raises this event; the handler ends the process with code 0,
// so the exit button at the end is the last thing that runs.
Application.quitting += () => {
	Console.WriteLine("Exit: the game quits.");
	Environment.Exit(0);
};

// The lobby: music, and the buttons' sounds.
SceneManager.LoadScene("Lobby");
GameObject sounds = new GameObject("Sound");
ButtomSound sound = sounds.AddComponent<ButtomSound>();
sound.BGM = sounds.AddComponent<AudioSource>();
sound.SE = sounds.AddComponent<AudioSource>();
sound.OnMouceaudio = new AudioClip { name = "hover" };
sound.ClickMouceaudio = new AudioClip { name = "click" };
sound.Cancellaudio = new AudioClip { name = "cancel" };
sound.Writeaudio = new AudioClip { name = "write" };
sound.LobbyBGM = new AudioClip { name = "lobby music" };
// Set true, the setting under which the tests expect the lobby music to loop in the lobby and stop
// in any other scene.
sound.OREGAGANDAMDA = true;
// This frame calls Start on each new behaviour before its Update, so the clip is set by the time
// it is printed.
PlayerLoop.Frame();
Console.WriteLine($"Lobby: {sound.BGM.clip.name} playing {sound.BGM.isPlaying}, looping {sound.BGM.loop}");
sound.OnMouseEnter();
Console.WriteLine($"Button hovered: SE plays {sound.SE.clip.name}");
sound.OnClick();
Console.WriteLine($"Button clicked: SE plays {sound.SE.clip.name}");

// The match: what the scripts look up, and one local player.
SceneManager.LoadScene("Match");
GameMaster master = new GameObject("GameMaster").AddComponent<GameMaster>();
master.DeadMessage = new GameObject("DeadMessage");
master.DeadMessage.SetActive(false);
new GameObject("Sun") { tag = "Sun" }.transform.rotation = Quaternion.Euler(50, -30, 0);
Image gauge = new GameObject("UnhealthyUI") { tag = "UnhealthyUI" }.AddComponent<Image>();
Text text = new GameObject("UnhealthyText") { tag = "UnhealthyText" }.AddComponent<Text>();
// The player stands at the origin, so this marker is 1 away and the other one 20.
new GameObject("Spawn") { tag = "Spawn" }.transform.position = new Vector3(0, 0, 1);
new GameObject("Spawn") { tag = "Spawn" }.transform.position = new Vector3(20, 0, 0);

GameObject avatar = new GameObject("Player");
Player player = avatar.AddComponent<Player>();
player.HealthValue = 3;
Sunshine sunshine = avatar.AddComponent<Sunshine>();
sunshine.body = new GameObject("Body").AddComponent<Renderer>();
sunshine.body.material.color = new Color(0.9f, 0.75f, 0.6f, 1);
// Layer 8 only, the value 256; no object here has a BoxCollider, so the stub's Raycast returns
// false on every call.
sunshine.mask = 1 << 8;
ControlMirror mirror = avatar.AddComponent<ControlMirror>();
mirror.MirrorControl = new GameObject("Mirror");
foreach (NetworkBehaviour behaviour in new NetworkBehaviour[] { player, avatar.AddComponent<UnhelthyGauge>(), avatar.AddComponent<UnhelthyUiPercentage>(), mirror })
	behaviour.isLocalPlayer = true;
Animator animator = avatar.AddComponent<Animator>();
IKControl ik = avatar.AddComponent<IKControl>();
ik.ikActive = true;
ik.rightHandObj = new GameObject("RightHandTarget").transform;
ik.rightHandObj.position = new Vector3(0.3f, 1.2f, 0.4f);
ik.leftHandObj = new GameObject("LeftHandTarget").transform;
ik.leftHandObj.position = new Vector3(-0.3f, 1.2f, 0.4f);
ik.lookObj = mirror.MirrorControl.transform;

// The player drags with the left button held, then lets go.
Input.mouseButtons[0] = true;
Input.axes["Mouse X"] = 4;
Input.axes["Mouse Y"] = 2;
for (int i = 0; i < 10; i++)
	PlayerLoop.Frame();
Input.mouseButtons[0] = false;
Input.axes.Clear();
Vector3 facing = avatar.transform.forward;
// localRotation.x is the quaternion's x component, not an angle in degrees.
Console.WriteLine($"Match: body faces ({facing.x:0.00}, {facing.z:0.00}), mirror tilt {mirror.MirrorControl.transform.localRotation.x:0.00}");
// The stub's Animator only stores what was last set on it, so these reads show the goals and
// weights the IK script left.
Vector3 hand = animator.GetIKPosition(AvatarIKGoal.RightHand);
Console.WriteLine($"IK: right hand at ({hand.x}, {hand.y}, {hand.z}), weight {animator.GetIKPositionWeight(AvatarIKGoal.RightHand)}; look-at weight {animator.lookAtWeight}");

// The player stands in the sun until it falls.
for (int frame = 11; avatar.activeSelf; frame++) {
	PlayerLoop.Frame();
	if (frame % 50 == 0)
		Console.WriteLine($"{frame / 50} s: health {text.text}, gauge {gauge.fillAmount:0.00}");
}
Console.WriteLine($"The player fell: health {text.text}, gauge {gauge.fillAmount:0.00}");
Console.WriteLine($"Lobby music playing: {sound.BGM.isPlaying}");
Console.WriteLine($"Spawn markers left: {GameObject.FindGameObjectsWithTag("Spawn").Length}");
Console.WriteLine($"Defeat message shown: {master.DeadMessage.activeSelf}");

new GameObject("ExitButton").AddComponent<Exit>().OnClickExit();
