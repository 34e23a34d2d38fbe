/*
 * These are xUnit tests of the boat game: the constructor loads a fresh scene for each test, and
 * each test sets the controls or sends a message, runs whole 0.02 s steps and checks speed, sound,
 * wake, trail, timer, losing and the pause menu. Load clears what a previous test left, since the
 * scene, the singletons and Time are static.
 */
using UnityEngine;
using Xunit;

public class GameTests {
	GameRunCtrl ctrl;
	DW_BoatController boat;

	public GameTests()
	{
		Scene.Load();
		ctrl = GameRunCtrl.GetInstance();
		boat = DW_BoatController.GetInstance();
	}

	[Fact]
	public void Throttle()
	{
		ctrl.motodir.dir = 1;
		// 12 s is 600 steps, long enough for the speed to settle near 100.
		Scene.Run(12);
		Assert.True(boat.MovementSpeed > 99 && boat.MovementSpeed < 101 && boat.motosound.pitch > 1.25f && boat.rigidbody.velocity.z > 0);
		ctrl.motodir.dir = -1;
		Scene.Run(20);
		Assert.True(boat.MovementSpeed > -51 && boat.MovementSpeed < -49 && boat.motosound.pitch == 0.5f);
		ctrl.motodir.dir = 0;
		Scene.Run(15);
		Assert.InRange(boat.MovementSpeed + boat.motosound.pitch, -1, 1);
	}

	[Fact]
	public void SteersOnlyAboveSpeed10()
	{
		ctrl.motodir.dir = 1;
		ctrl.shipdir.dirvalue = 1;
		// After the first second the turn is still exactly 0 despite full steer; only the second
		// second brings a negative turn for a positive steer.
		Scene.Run(1);
		Assert.Equal(0, boat.rigidbody.angularVelocity.y);
		Scene.Run(1);
		Assert.True(boat.rigidbody.angularVelocity.y < 0);
	}

	[Fact]
	public void StartSounds()
	{
		Main.GetInstance().soundVolume = 0.5f;
		Scene.Run(0.02f);
		Assert.True(boat.motosound.isPlaying && boat.motosound.volume == 0.5f && !boat.siren.mute);
		// Reloading destroys the old boat, so it is fetched again before the second check.
		Scene.Load();
		Main.GetInstance().isSoundOn = Main.GetInstance().isMusicOn = false;
		Scene.Run(0.02f);
		boat = DW_BoatController.GetInstance();
		Assert.True(!boat.motosound.isPlaying && boat.siren.mute);
	}

	[Fact]
	public void SirenStopsMusicFor2Seconds()
	{
		var music = Main.GetInstance().sounds[0];
		Scene.Run(1.9f);
		Assert.True(boat.siren.isPlaying && !music.isPlaying);
		Scene.Run(0.2f);
		Assert.True(music.isPlaying);
		Scene.Run(8);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void Losing()
	{
		var rock = new GameObject("rock");
		boat.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = rock });
		Assert.False(ctrl.isLose);
		rock.tag = "Danger";
		boat.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = rock });
		// The expected text is the clip name and volume 1 times soundVolume 1.
		Assert.True(ctrl.isLose && AudioSource.lastOneShot == "dead at 1");
		Scene.Load();
		DW_BoatController.GetInstance().transform.position = new Vector3(0, -11, 0);
		Scene.Run(0.02f);
		Assert.True(GameRunCtrl.GetInstance().isLose);
	}

	[Fact]
	public void LeavingTheCourse()
	{
		var trigger = new GameObject("out").AddComponent<Collider>();
		boat.gameObject.SendMessage("OnTriggerEnter", trigger);
		// Entering twice still leaves 3 seconds and a single warning object.
		boat.gameObject.SendMessage("OnTriggerEnter", trigger);
		Assert.Equal(3, ctrl.gameTime);
		Assert.Single(PlayerLoop.scene, g => g.name == "Warmming");
		Assert.Same(GameObject.Find("GameUI").transform, GameObject.Find("Warmming").transform.parent);
		// 3.1 s is 155 steps, enough to count 3 seconds down past zero.
		Scene.Run(3.1f);
		Assert.True(ctrl.isLose);
	}

	[Fact]
	public void Wake()
	{
		ctrl.motodir.dir = 1;
		Scene.Run(1);
		Assert.False(boat.waterWaveHead.emit);
		Scene.Run(4);
		Assert.Equal(boat.MovementSpeed * 1.5f, boat.waterWaveHead.minEmission, 3);
		Assert.Equal(boat.MovementSpeed * 2, boat.waterWaveHead.maxEmission, 3);
		Assert.Equal(-boat.MovementSpeed / 2, boat.waterWaveTail.localVelocity.z, 3);
	}

	[Fact]
	public void WinStopsInput()
	{
		ctrl.iswin = true;
		ctrl.motodir.dir = 1;
		Scene.Run(1);
		Assert.Equal(0, boat.MovementSpeed);
	}

	[Fact]
	public void Trail()
	{
		var sp = Scene.track.sp;
		ctrl.motodir.dir = 1;
		Scene.Run(2);
		Assert.True(sp.vertexColor.a > 0.35f && Scene.track.im.offset.x > 0.35f);
		ctrl.motodir.dir = -1;
		Scene.Run(4);
		Assert.False(sp.emit);
		ctrl.motodir.dir = 1;
		Scene.Run(3);
		Assert.True(sp.emit && sp.points < 100);
		Scene.Run(1.3f);
		Assert.True(sp.vertexColor.a < Scene.track.alpha / 2);
		Scene.Run(0.5f);
		Assert.True(Scene.track.clearTime > 9 && sp.points < 30);
	}

	[Fact]
	public void PauseMenu()
	{
		Scene.menu.Show();
		Scene.Run(0.5f);
		// The menu reaches full scale although timeScale is 0, so its animation runs on unscaled
		// time.
		Assert.Equal(1, Scene.menu.transform.localScale.x);
		Assert.True(Time.timeScale == 0 && GameObject.Find("housead") && ctrl.ispause && boat.motosound.mute && !ctrl.sprayJoyStick.gameObject.activeSelf);
		Scene.menu.Hide();
		Scene.Run(0.5f);
		Assert.Equal(0, Scene.menu.transform.localScale.x);
		Assert.True(Time.timeScale == 1 && !GameObject.Find("housead") && !ctrl.ispause && ctrl.sprayJoyStick.gameObject.activeSelf);
	}

	[Fact]
	public void UiClick()
	{
		Main.GetInstance().soundVolume = 0.5f;
		tk2dUIAudioManager.Instance.Play(new AudioClip { name = "click" });
		Assert.Equal("click at 0.5", AudioSource.lastOneShot);
		var second = new GameObject("second");
		second.AddComponent<tk2dUIAudioManager>();
		// A second tk2dUIAudioManager does not stay on its object.
		Assert.Null(second.GetComponent<tk2dUIAudioManager>());
	}
}
