// Builds in code what the game scene holds, with a level's values, and wires it as the editor would.
using System;
using UnityEngine;

public static class Scene {
	public static Track track;
	public static pausemenu menu;

	public static void Load()
	{
		// Clearing first lets Load be called again, as the tests do: it destroys every object left
		// from the previous scene, drops running coroutines and sets timeScale back to 1.
		PlayerLoop.Clear();
		var main = new GameObject("Main").AddComponent<Main>();
		// Order matters, because callers read sounds[0] as the music.
		main.sounds = new[] { Sound(main, "music"), Sound(main, "dead") };
		var ctrl = main.gamerunctrl = new GameObject("GameRunCtrl").AddComponent<GameRunCtrl>();
		ctrl.gameTime = 60;
		ctrl.shipdir = ctrl.gameObject.AddComponent<ShipDir>();
		ctrl.motodir = ctrl.gameObject.AddComponent<MotoDir>();
		ctrl.sprayJoyStick = new GameObject("sprayJoyStick").transform;
		new GameObject("GameUI");
		var boat = new GameObject("boat");
		boat.AddComponent<Rigidbody>();
		// Awake runs inside AddComponent, before the fields below are set; Start runs only at the
		// first PlayerLoop.Step, after all the wiring is done.
		var ship = boat.AddComponent<DW_BoatController>();
		ship.MovementSpeed = 0;
		ship.sirenLoopInterval = 10;
		ship.motosound = boat.AddComponent<AudioSource>();
		ship.siren = boat.AddComponent<AudioSource>();
		ship.waterWaveHead = boat.AddComponent<ParticleEmitter>();
		ship.waterWaveTail = boat.AddComponent<ParticleEmitter>();
		track = new GameObject("Track").AddComponent<Track>();
		track.im = new Material();
		track.sp = track.gameObject.AddComponent<SplineTrailRenderer>();
		track.ship = ship;
		menu = new GameObject("pausemenu").AddComponent<pausemenu>();
	}

	static AudioSource Sound(Main main, string name)
	{
		var sound = main.gameObject.AddComponent<AudioSource>();
		sound.clip = new AudioClip { name = name };
		return sound;
	}

	public static void Run(float seconds)
	{
		// Time advances in whole 0.02 s steps, rounded: 1.9 s gives 95 steps, 0.02 gives 1, and
		// 0.005 gives none.
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++) PlayerLoop.Step(0.02f);
	}
}
