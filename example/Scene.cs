using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// The host's part of the editor: builds the objects the scripts expect, as a scene would hold
/// them. The example and the tests build them the same way.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Steps that many frames of the player loop.
	/// </summary>
	public static void Run(int frames, float deltaTime = 0.02f)
	{
		for (var i = 0; i < frames; i++)
			Engine.Step(deltaTime);
	}

	public static GameObject Child(GameObject parent, string name)
	{
		var g = new GameObject(name);
		g.transform.parent = parent.transform;
		return g;
	}

	static GameObject Recording(string name)
	{
		var g = new GameObject(name);
		g.AddComponent<Recorder>();
		return g;
	}

	public static GameObject GameManagement() => Recording("GameManagement");

	public static ControlPlayer Player()
	{
		var player = Recording("Player");
		player.tag = "player";
		player.AddComponent<Collider>();
		var control = player.AddComponent<ControlPlayer>();
		Child(player, "Graphic").AddComponent<Recorder>();
		control.meleWeapon = Child(player, "MeleWeapon");
		control.rangerWeapon = new GameObject("RangerWeapon");
		control.powerDark = new GameObject("PowerDark");
		control.powerDark.AddComponent<Rigidbody>();
		control.powerSword = new GameObject("PowerSword");
		control.powerSword.AddComponent<Rigidbody>();
		control.gunner = new[] { Child(player, "Gunner0"), Child(player, "Gunner1"), Child(player, "Gunner2") };
		control.skillCasts = new[] { Child(player, "Cast1"), Child(player, "Cast2") };
		control.speedDark = 100f;
		return control;
	}

	public static ControlEnemy Enemy(string type)
	{
		var enemy = new GameObject("Enemy").AddComponent<ControlEnemy>();
		enemy.typeEnemy = type;
		enemy.speedMove = -0.05f;
		enemy.transform.position = new Vector3(3f, 1f, 0f);
		enemy.graphicE = Child(enemy.gameObject, "GraphicE");
		enemy.graphicE.AddComponent<Recorder>();
		enemy.point = Recording("Point");
		return enemy;
	}

	/// <summary>
	/// A collider tagged as a player, weapon or shot would be, that records what it gets.
	/// </summary>
	public static Collider Hit(string tag)
	{
		var hit = Recording(tag);
		hit.tag = tag;
		return hit.AddComponent<Collider>();
	}

	/// <summary>
	/// The attack button under a recording UI root.
	/// </summary>
	public static ControlMeleAttack AttackButton()
	{
		var button = Child(Recording("UI"), "AttackButton");
		button.AddComponent<GUITexture>();
		return button.AddComponent<ControlMeleAttack>();
	}

	public static ControlTotalScoreEnd GameOver()
	{
		var screen = new GameObject("GameOver").AddComponent<ControlTotalScoreEnd>();
		screen.current = Child(screen.gameObject, "Current");
		screen.current.AddComponent<GUIText>();
		screen.high = Child(screen.gameObject, "High");
		screen.high.AddComponent<GUIText>();
		return screen;
	}

	public static PreviewScript Preview()
	{
		var preview = new GameObject("Preview").AddComponent<PreviewScript>();
		preview.rainPrefab = new GameObject("Rain");
		preview.snowPrefab = new GameObject("Snow");
		preview.snowPrefab.SetActive(false);
		return preview;
	}

	public static DoubleJumpController Jumper()
	{
		var jumper = new GameObject("Jumper");
		jumper.AddComponent<CharacterController>();
		return jumper.AddComponent<DoubleJumpController>();
	}

	/// <summary>
	/// The FPS input on its motor, added first as RequireComponent asks.
	/// </summary>
	public static CharacterMotor FpsInput()
	{
		var motor = new GameObject("FPS").AddComponent<CharacterMotor>();
		motor.gameObject.AddComponent<FPSInputController>();
		return motor;
	}

	public static ParticleEmitter Emitter(float energy)
	{
		var emitter = new GameObject("Emitter").AddComponent<ParticleEmitter>();
		emitter.maxEnergy = 1f;
		emitter.particles = new[] { new Particle { energy = energy, position = new Vector3(1f, 2f, 3f) }, new Particle { energy = 0.5f } };
		return emitter;
	}
}

/// <summary>
/// Stands on the objects whose scripts are not in this project (GameManagement, graphics, the UI
/// root, weapons, pickups): records and prints each message they get.
/// </summary>
public class Recorder : MonoBehaviour
{
	public static readonly List<string> got = new List<string>();

	void Got(object value = null, [CallerMemberName] string message = null)
	{
		var line = (gameObject.name + " got " + message + " " + value).TrimEnd();
		got.Add(line);
		Debug.Log(line);
	}

	void INeedAudio(int clip) => Got(clip);
	void INeedAudioCreepDie(string type) => Got(type);
	void OnSetHP(float hp) => Got(hp);
	void OnHurtPlayer() => Got();
	void OnGetDestroyMe() => Got();
	void OnSetCombo() => Got();
	void OnAddScores(int score) => Got(score);
	void OnGetEnemy() => Got();
	void OnDestroySelf() => Got();
	void OnAutoSendPlayer() => Got();
	void OnSetController(bool control) => Got(control);
	void OnSetHasRanger(bool hasRanger) => Got(hasRanger);
	void OnSetRowNumber(int row) => Got(row);
	void OnSetFps(int fps) => Got(fps);
	void OnSetGravityCurrent(float gravity) => Got(gravity);
	void OnSetRangerWeaponAfterFire() => Got();
	void OnSetCastDown(bool down) => Got(down);
}
