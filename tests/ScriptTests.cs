/*
 * Drives the game scripts through the stub's player loop and checks what they leave in the scene,
 * the audio sources, the Animator and the network encoding. The helpers build each test's objects
 * through Make, so Dispose can destroy every one and reset the mouse before the next test. Match
 * also runs one frame, so the scripts have had Start and a first update when it returns; tests
 * then set input or values and step more frames.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class: the scene is static, so its tests run one at a time, each on an empty scene.
public class ScriptTests : IDisposable {
	readonly List<GameObject> made = new List<GameObject>();
	GameMaster master;
	Image gauge;
	Text text;

	/// <summary>
	/// A null tag, the default, never matches a tag search.
	/// </summary>
	GameObject Make(string name, string tag = null) {
		GameObject o = new GameObject(name) { tag = tag };
		made.Add(o);
		return o;
	}

	/// <summary>
	/// xUnit calls this after each test; Destroy takes each object out of the static scene list.
	/// Only button 0 is reset, the one the tests press.
	/// </summary>
	public void Dispose() {
		made.ForEach(UnityEngine.Object.Destroy);
		Input.axes.Clear();
		Input.mouseButtons[0] = false;
	}

	/// <summary>
	/// Each clip is a separate instance, so Assert.Same can tell which one the SE source holds.
	/// </summary>
	ButtomSound Sound(bool on) {
		GameObject o = Make("Sound");
		ButtomSound sound = o.AddComponent<ButtomSound>();
		sound.BGM = o.AddComponent<AudioSource>();
		sound.SE = o.AddComponent<AudioSource>();
		sound.OnMouceaudio = new AudioClip();
		sound.ClickMouceaudio = new AudioClip();
		sound.Cancellaudio = new AudioClip();
		sound.Writeaudio = new AudioClip();
		sound.LobbyBGM = new AudioClip();
		sound.OREGAGANDAMDA = on;
		return sound;
	}

	// A match with the sun straight overhead and one player at the origin, after its first frame.
	Player Match(float health, bool local) {
		master = Make("GameMaster").AddComponent<GameMaster>();
		master.DeadMessage = Make("DeadMessage");
		master.DeadMessage.SetActive(false);
		// Euler(90, 0, 0) turns forward (0, 0, 1) into (0, -1, 0), so the sun's light points
		// straight down.
		Make("Sun", "Sun").transform.rotation = Quaternion.Euler(90, 0, 0);
		gauge = Make("UnhealthyUI", "UnhealthyUI").AddComponent<Image>();
		text = Make("UnhealthyText", "UnhealthyText").AddComponent<Text>();
		GameObject o = Make("Player");
		Player player = o.AddComponent<Player>();
		player.HealthValue = health;
		Sunshine sunshine = o.AddComponent<Sunshine>();
		sunshine.body = o.AddComponent<Renderer>();
		sunshine.body.material.color = new Color(0.9f, 0.75f, 0.6f, 1);
		sunshine.mask = 1 << 8;
		foreach (NetworkBehaviour behaviour in new NetworkBehaviour[] { player, o.AddComponent<UnhelthyGauge>(), o.AddComponent<UnhelthyUiPercentage>() })
			behaviour.isLocalPlayer = local;
		PlayerLoop.Frame();
		return player;
	}

	ControlMirror Mirror(bool local, float tilt) {
		ControlMirror control = Make("Player").AddComponent<ControlMirror>();
		control.MirrorControl = Make("Mirror");
		// tilt is in degrees about x; the tests compare the quaternion's x component, not the
		// angle.
		control.MirrorControl.transform.rotation = Quaternion.Euler(tilt, 0, 0);
		control.isLocalPlayer = local;
		return control;
	}

	[Fact]
	public void EachButtonSoundPlaysItsOwnClipOnSE() {
		ButtomSound s = Sound(false);
		foreach ((Action press, AudioClip clip) in new (Action, AudioClip)[] {
			(s.OnMouseEnter, s.OnMouceaudio), (s.OnClick, s.ClickMouceaudio), (s.Cancell, s.Cancellaudio), (s.Write, s.Writeaudio) }) {
			// Stopping first means isPlaying can only be true if the press started the source
			// again.
			s.SE.Stop();
			press();
			Assert.Same(clip, s.SE.clip);
			Assert.True(s.SE.isPlaying);
		}
	}

	[Theory, InlineData(true), InlineData(false)]
	public void LobbyMusicLoopsInTheLobbyAndStopsElsewhereOnlyWhenOn(bool on) {
		SceneManager.LoadScene("Lobby");
		ButtomSound sound = Sound(on);
		PlayerLoop.Frame();
		Assert.Same(sound.LobbyBGM, sound.BGM.clip);
		Assert.Equal(on, sound.BGM.isPlaying && sound.BGM.loop);
		// Playing the music by hand before leaving the lobby gives the off case meaning: it must
		// still be playing after the Match frame, while with the setting on it must have stopped.
		sound.BGM.Play();
		SceneManager.LoadScene("Match");
		PlayerLoop.Frame();
		Assert.Equal(on, !sound.BGM.isPlaying);
	}

	[Theory, InlineData(true, true), InlineData(true, false), InlineData(false, true)]
	public void MouseTurnsTheBodyWhileHeldAndTiltsTheMirrorOnlyForTheLocalPlayer(bool local, bool held) {
		ControlMirror control = Mirror(local, 0);
		Input.axes["Mouse X"] = 10;
		Input.axes["Mouse Y"] = 10;
		Input.mouseButtons[0] = held;
		PlayerLoop.Frame();
		// A positive Mouse X turns the body only for a local player holding the button; a positive
		// Mouse Y tilts the mirror to a negative x for a local player whether or not the button is
		// held.
		Assert.Equal(local && held, control.transform.rotation.y > 0);
		Assert.Equal(local, control.MirrorControl.transform.localRotation.x < 0);
	}

	// Outside the band from -0.5 to 0.3 only a tilt back toward zero is taken.
	[Theory, InlineData(40, 1, -1), InlineData(40, -1, 0), InlineData(-70, -1, 1), InlineData(-70, 1, 0)]
	public void MirrorTiltOutsideItsBandOnlyComesBack(float tilt, float mouseY, int change) {
		// At 40 degrees the quaternion's x is sin 20° ≈ 0.34, above 0.3, and at -70 it is sin -35°
		// ≈ -0.57, below -0.5; a Mouse Y of 1 lowers x and -1 raises it, so each first case moves
		// toward zero and each second stays put.
		ControlMirror control = Mirror(true, tilt);
		float before = control.MirrorControl.transform.localRotation.x;
		Input.axes["Mouse Y"] = mouseY;
		PlayerLoop.Frame();
		Assert.Equal(change, Math.Sign(control.MirrorControl.transform.localRotation.x - before));
	}

	[Fact]
	public void ExitQuits() {
		bool quit = false;
		Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		Make("ExitButton").AddComponent<Exit>().OnClickExit();
		Application.quitting -= onQuit;
		Assert.True(quit);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void IKPutsHandsAndHeadOnTheirTargets(bool active) {
		GameObject o = Make("Player");
		Animator animator = o.AddComponent<Animator>();
		IKControl ik = o.AddComponent<IKControl>();
		ik.ikActive = active;
		ik.rightHandObj = Make("Target").transform;
		ik.rightHandObj.position = new Vector3(1, 2, 3);
		ik.rightHandObj.rotation = Quaternion.Euler(0, 90, 0);
		ik.lookObj = Make("Look").transform;
		ik.lookObj.position = new Vector3(0, 2, 5);
		// Weights preset to 0.5 show which ones the script overwrites.
		animator.SetLookAtWeight(0.5f);
		foreach (AvatarIKGoal goal in new[] { AvatarIKGoal.LeftHand, AvatarIKGoal.RightHand }) {
			animator.SetIKPositionWeight(goal, 0.5f);
			animator.SetIKRotationWeight(goal, 0.5f);
		}
		PlayerLoop.Frame();
		// With IK on, the unset left hand keeps its goal.
		float set = active ? 1 : 0, unset = active ? 0.5f : 0;
		Assert.Equal(new[] { set, set, set, unset, unset }, new[] { animator.lookAtWeight,
			animator.GetIKPositionWeight(AvatarIKGoal.RightHand), animator.GetIKRotationWeight(AvatarIKGoal.RightHand),
			animator.GetIKPositionWeight(AvatarIKGoal.LeftHand), animator.GetIKRotationWeight(AvatarIKGoal.LeftHand) });
		if (!active)
			return;
		Assert.Equal(ik.rightHandObj.position, animator.GetIKPosition(AvatarIKGoal.RightHand));
		Assert.Equal(ik.rightHandObj.rotation, animator.GetIKRotation(AvatarIKGoal.RightHand));
		Assert.Equal(ik.lookObj.position, animator.lookAtPosition);
		// Giving the left hand a target makes the script set it too, with full position weight.
		ik.leftHandObj = ik.lookObj;
		PlayerLoop.Frame();
		Assert.Equal(ik.lookObj.position, animator.GetIKPosition(AvatarIKGoal.LeftHand));
		Assert.Equal(ik.lookObj.rotation, animator.GetIKRotation(AvatarIKGoal.LeftHand));
		Assert.Equal(1, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
	}

	[Fact]
	public void SpawnRemovesOnlyTheMarkerNearestThePlayer() {
		// Made before Match so they exist when its first frame runs Start; they lie 5, 1 and 3
		// from the player at the origin, so only the second, at 1, is expected gone, with the
		// others left in scene order.
		GameObject[] markers = { Make("Spawn", "Spawn"), Make("Spawn", "Spawn"), Make("Spawn", "Spawn") };
		markers[0].transform.position = new Vector3(5, 0, 0);
		markers[1].transform.position = new Vector3(0, 0, 1);
		markers[2].transform.position = new Vector3(0, 3, 0);
		Match(100, true);
		Assert.Equal(new[] { markers[0], markers[2] }, GameObject.FindGameObjectsWithTag("Spawn"));
	}

	[Fact]
	public void HealthTravelsToAnotherPlayerOnlyWhenDirty() {
		Player sender = Make("Player").AddComponent<Player>(), receiver = Make("Player").AddComponent<Player>();
		NetworkWriter writer = new NetworkWriter();
		sender.HealthValue = 30;
		receiver.HealthValue = 50;
		// Setting HealthValue directly marks nothing dirty, so nothing is written and the receiver
		// keeps 50.
		Assert.False(sender.OnSerialize(writer, false));
		receiver.OnDeserialize(new NetworkReader(writer.ToArray()), false);
		Assert.Equal(50, receiver.HealthValue);
		sender.NetworkHealthValue = 70;
		Assert.Equal(1u, sender.syncVarDirtyBits);
		foreach (bool initialState in new[] { true, false }) {
			// Health goes from 70 to 60 on the first pass and from 60 to 50 on the second; both
			// the initial-state and the update encoding must carry it.
			sender.NetworkHealthValue -= 10;
			writer = new NetworkWriter();
			Assert.True(sender.OnSerialize(writer, initialState));
			receiver.OnDeserialize(new NetworkReader(writer.ToArray()), initialState);
			Assert.Equal(sender.HealthValue, receiver.HealthValue);
		}
	}

	[Theory, InlineData(false), InlineData(true)]
	public void SunBurnsAndTansOnlyUnshadedPlayersAfterTwoSeconds(bool roof) {
		Player player = Match(100, true);
		Sunshine sunshine = player.GetComponent<Sunshine>();
		sunshine.SunDamage = 5;
		GameObject o = Make("Roof");
		o.layer = roof ? 8 : 0;
		BoxCollider box = o.AddComponent<BoxCollider>();
		// The box spans y 4.5 to 5.5 and x and z -2 to 2 over the player at the origin; on layer 8
		// it is in the mask of 256, on layer 0 it is not.
		box.center = new Vector3(0, 5, 0);
		box.size = new Vector3(4, 1, 4);
		// World time first passes 2 at the end of the 101st frame.
		for (int i = 0; i < 100; i++)
			PlayerLoop.Frame();
		Assert.Equal(100, player.HealthValue);
		PlayerLoop.Frame();
		// Unshaded, one frame costs 0.02 × 5 = 0.1 health, leaving 99.9.
		Assert.Equal(roof ? 100 : 100 - Time.fixedDeltaTime * sunshine.SunDamage, player.HealthValue);
		Color skin = sunshine.body.material.color;
		float[] start = { 0.9f, 0.75f, 0.6f }, tan = { 0.6666667f, 0.25882354f, 0.13333333f }, now = { skin.r, skin.g, skin.b };
		// Each channel moves toward its tan value by a per-frame share of the gap; red, for
		// example, drops by 0.02 × (0.9 - 0.6666667) × 5 / 100 ≈ 0.000233, to about 0.899767.
		for (int i = 0; i < 3; i++)
			Assert.Equal(start[i] - (roof ? 0 : Time.fixedDeltaTime * (start[i] - tan[i]) * sunshine.SunDamage / 100), now[i], 6);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void GaugeFillsWithTheLocalPlayersHealth(bool local) {
		Player player = Match(120, local);
		player.HealthValue = 30;
		gauge.fillAmount = 0.5f;
		PlayerLoop.Frame();
		// A local player's gauge shows 30 / 120 = 0.25; a remote one leaves the preset 0.5.
		Assert.Equal(local ? 0.25f : 0.5f, gauge.fillAmount);
	}

	[Theory, InlineData(100, "100%"), InlineData(45.678f, "45.6%"), InlineData(5.4f, "5.4%"), InlineData(0, "0%"), InlineData(-3, "0%")]
	public void PercentageShowsHealthAndRemovesThePlayerAtZero(float health, string shown) {
		// 45.678 shows as 45.6%, cut to one decimal rather than rounded, and health at or below
		// zero shows 0%; the cast to bool is false once the player is destroyed.
		Player player = Match(100, true);
		player.HealthValue = health;
		PlayerLoop.Frame();
		Assert.Equal(shown, text.text);
		Assert.Equal(health > 0, (bool)player);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void DeathHidesThePlayerAndShowsDefeatOnlyToItsOwner(bool local) {
		Player player = Match(100, local);
		player.HealthValue = 0;
		PlayerLoop.Frame();
		// The player object is deactivated in both cases; the defeat message appears only when the
		// player is local.
		Assert.False(player.gameObject.activeSelf);
		Assert.Equal(local, master.DeadMessage.activeSelf);
	}
}
