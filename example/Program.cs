// The start: plays a short scripted session of both parts on the engine stand-in, doing the host's
// part (the scene, the frames and the input), and prints what comes out.
using System.Linq;
using UnityEngine;

static void Run(int frames, float deltaTime = 0.02f)
{
	for (var i = 0; i < frames; i++)
		Engine.Step(deltaTime);
}

Debug.Log("== Weather and character-controller pack");
var preview = Scene.Preview();
var emitter = Scene.Emitter(2f);
emitter.gameObject.AddComponent<ParticleHit>();
emitter.gameObject.AddComponent<SplashScript_Legacy>().splash = new GameObject("Splash").transform;
var jumping = Scene.Jumper();
var jumper = jumping.transform;
var motor = Scene.FpsInput();
Input.SetAxis("Horizontal", 0.5f);
Input.Press("mouse 0");
Engine.Step();
// ParticleHit prints every frame, so the emitter is switched off after one.
emitter.gameObject.SetActive(false);
Debug.Log("Click: rain " + preview.rainPrefab.activeSelf + ", snow " + preview.snowPrefab.activeSelf);
Debug.Log("Splash at " + GameObject.Find("Splash(Clone)").transform.position + ", particle energy now " + emitter.particles[0].energy);
Debug.Log("FPS input: move " + motor.inputMoveDirection + ", jump " + motor.inputJump);
Input.Release("mouse 0");
Run(30);
Debug.Log("After 0.6 s the splash is " + (GameObject.Find("Splash(Clone)") ? "still there" : "removed") + "; the jumper walked to " + jumper.position);
Input.Press("Jump");
Run(10);
Debug.Log("Jump held: jumper at " + jumper.position + ", FPS jump " + motor.inputJump);
Run(60);
Debug.Log("Landed and jumped again: second lockout " + jumping.esperarSalto2);
Input.Release("Jump");
Run(80);
Debug.Log("1.6 s later: second lockout " + jumping.esperarSalto2);

Debug.Log("== Game");
Scene.GameManagement();
var ads = new GameObject("Ads");
ads.AddComponent<AdsControler>();
ads.AddComponent<ControlAdmob>();
var player = Scene.Player();
var enemy = Scene.Enemy("air");
Scene.AttackButton();
var play = new GameObject("PlayButton");
var playTexture = play.AddComponent<GUITexture>();
play.AddComponent<AffectionPlayButton>().cd = 0.09f;
new GameObject("BackKey").AddComponent<KeyBackButton>();
Engine.Step();
Debug.Log("Ad plugin inited: " + GoogleMobileAd.IsInited);
Input.Press("a");
Engine.Step();
Input.Release("a");
Engine.Step();
player.SendMessage("OnFirePowerDark", false);
player.SendMessage("OnSetActiveEffectCast", 2);
player.SendMessage("OnSetInactiveEffectCast");
Debug.Log("Dark shot velocity " + GameObject.Find("PowerDark(Clone)").GetComponent<Rigidbody>().velocity + ", sword velocity " + GameObject.Find("PowerSword(Clone)").GetComponent<Rigidbody>().velocity);
Input.Press("p");
Run(5);
Debug.Log("Holding p: player at " + player.transform.position);
Input.Release("p");
Engine.Step();
enemy.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
Debug.Log("Enemy touched the player: HP " + player.hp + ", enemy at " + enemy.transform.position);
enemy.SendMessage("OnTriggerEnter", Scene.Hit("ranger"));
enemy.SendMessage("OnDestroySelf");
Run(5);
Debug.Log("Enemy hit by a shot: z " + enemy.transform.position.z + ", still in the scene: " + (bool)enemy.gameObject + ", pickup at " + GameObject.Find("Point(Clone)").transform.position);
var alphas = Enumerable.Range(0, 8).Select(i => { Run(5); return playTexture.color.a.ToString("F1"); });
Debug.Log("Play button alpha: " + string.Join(" ", alphas));
Run(120, 1f);
Debug.Log("120 s later the interstitial is loaded: " + !AdsControler.show);
PlayerPrefs.SetInt("distance", 42);
var end = Scene.GameOver();
Engine.Step();
Debug.Log("Game over: distance " + end.current.GetComponent<GUIText>().text + ", best " + end.high.GetComponent<GUIText>().text);
AdsControler.InitBanner();
AdsControler.ShowBaner();
AdsControler.HideBanner();
AdsControler.DestroyBanner();
Data.SaveData(Data._LinkChallenges, new[] { 1, 0, 3 });
Debug.Log("Saved list reads back " + string.Join("*", Data.ReadData(Data._LinkChallenges)));
Debug.Log("Rate prompt on launch: " + string.Join(" ", Enumerable.Range(1, 51).Where(i => Data.CheckRate())));
for (var i = 0; i < 4; i++)
	player.SendMessage("OnGetEnemy");
Engine.Step();
Debug.Log("After four more hits the player is " + (player.gameObject ? "alive" : "destroyed"));
Input.Press("escape");
Engine.Step();
Debug.Log("Back key: quit asked " + Application.quitRequested);
