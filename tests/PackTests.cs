/*
 * Drives the weather and character-controller scripts through the stub engine, with the same
 * helpers as GameTests. Each test sets particles, mouse presses, keys or axes, steps frames, and
 * then checks positions, active flags, the scripts' fields or the logged lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// The weather and character-controller pack's scripts (002_part).
/// </summary>
public class PackTests : SceneTest
{
	[Fact]
	public void SplashSpawnsWhereAParticleIsSpentAndGoesHalfASecondLater()
	{
		var emitter = Scene.Emitter(2f);
		emitter.gameObject.AddComponent<SplashScript_Legacy>().splash = new GameObject("Splash").transform;
		// The particle with energy 2 at (1, 2, 3) spawns a splash there at Time 0.02 and has its
		// energy set to 0, while the 0.5 particle is left as it was. The splash is due at 0.52, so
		// it is still alive at 0.42 and gone at 0.62.
		Engine.Step();
		var splash = Assert.Single(Take("Splash(Clone)"));
		Assert.Equal(new Vector3(1f, 2f, 3f), splash.transform.position);
		Assert.Equal(new[] { 0f, 0.5f }, emitter.particles.Select(p => p.energy));
		Run(20);
		Assert.True(splash);
		Run(10);
		Assert.False(splash);
	}

	[Fact]
	public void PreviewClicksSwapRainAndSnow()
	{
		var preview = Scene.Preview();
		var rain = preview.rainPrefab;
		var snow = preview.snowPrefab;
		Input.Press("mouse 0");
		Engine.Step();
		Assert.Equal((false, true), (rain.activeSelf, snow.activeSelf));
		Input.Release("mouse 0");
		Engine.Step();
		Input.Press("mouse 0");
		Engine.Step();
		Assert.Equal((true, false), (rain.activeSelf, snow.activeSelf));
	}

	[Fact]
	public void JumperWalksJumpsAndItsLockoutsEnd()
	{
		var jumping = Scene.Jumper();
		var jumper = jumping.transform;
		Input.SetAxis("Horizontal", 1f);
		Run(2);
		var x = jumper.position.x;
		Engine.Step();
		// Walking at 6 units per second moves x by 6 × 0.02 = 0.12 in each 0.02-second frame.
		Assert.Equal(6f * 0.02f, jumper.position.x - x, 3);
		Input.Press("Jump");
		Run(10);
		Assert.True(jumper.position.y > 0f);
		Run(50);
		Input.Release("Jump");
		Run(50);
		Assert.True(jumping.esperarSalto2);
		Run(10);
		Assert.False(jumping.esperarSalto2);
		Input.Press("Jump");
		Input.Press("space");
		Engine.Step();
		Input.Release("space");
		Input.Press("space");
		Engine.Step();
		Run(85);
		Assert.True(jumping.esperarSalto);
		Run(10);
		Assert.False(jumping.esperarSalto);
	}

	[Fact]
	public void ParticleHitPrintsTheFirstEnergyAndSurfaceHits()
	{
		var emitter = Scene.Emitter(2f);
		emitter.gameObject.AddComponent<ParticleHit>();
		Engine.Step();
		emitter.particles = new[] { new Particle { energy = 1f } };
		Engine.Step();
		emitter.particles = new Particle[0];
		Engine.Step();
		Assert.Equal(new[] { "Particle1energy is2", "Hit Surface.", "Particle1energy is1" }, Lines());
	}

	[Fact]
	public void FpsInputTurnsScaledAxesIntoTheMotorsMove()
	{
		var motor = Scene.FpsInput();
		// A 90° turn about y maps the x axis to -z. The move is scaled by its own length:
		// Horizontal 0.5 gives 0.5 × 0.5 = 0.25, and (0.5, 0, 0.5), whose length is about 0.707,
		// gives a length of 0.5.
		motor.transform.rotation = new Quaternion { y = 0.7071068f, w = 0.7071068f };
		Input.SetAxis("Horizontal", 0.5f);
		Input.Press("Jump");
		Engine.Step();
		Assert.Equal(-0.25f, motor.inputMoveDirection.z, 3);
		Assert.Equal(0f, motor.inputMoveDirection.x, 3);
		Assert.True(motor.inputJump);
		motor.transform.rotation = Quaternion.identity;
		Input.SetAxis("Vertical", 0.5f);
		Engine.Step();
		Assert.Equal(0.5f, motor.inputMoveDirection.magnitude, 3);
	}
}
