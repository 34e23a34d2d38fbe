// The host's part: loads the scene and plays it from typed commands.
using System;
using UnityEngine;

// Load must come first: each component's Awake runs as Load adds it, and GameRunCtrl's GetInstance
// returns null until its Awake has run.
Scene.Load();
var ctrl = GameRunCtrl.GetInstance();
var boat = DW_BoatController.GetInstance();
var head = boat.waterWaveHead;
var sp = Scene.track.sp;
// Each input line is one command, and the end of input ends the loop.
for (string line; (line = Console.ReadLine()) != null;)
{
	var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// Commands other than drive advance one 0.02 s step.
	float seconds = 0.02f;
	try
	{
		// An empty line, a missing argument or a number that does not parse throws, and the catch
		// prints the usage; "drive 1 0.5 2" sets forward throttle, steering 0.5 and 2 seconds,
		// that is 100 steps.
		switch (a[0])
		{
			case "drive": ctrl.motodir.dir = int.Parse(a[1]); ctrl.shipdir.dirvalue = float.Parse(a[2]); seconds = float.Parse(a[3]); break;
			case "height": boat.transform.position = new Vector3(0, float.Parse(a[1]), 0); break;
			case "hit": boat.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject(a[1]) { tag = a[2] } }); break;
			case "enter": boat.gameObject.SendMessage("OnTriggerEnter", new GameObject(a[1]).AddComponent<Collider>()); break;
			case "pause": Scene.menu.Show(); break;
			case "resume": Scene.menu.Hide(); break;
			case "click": tk2dUIAudioManager.Instance.Play(new AudioClip { name = "click" }); break;
			default: throw new FormatException();
		}
	}
	catch
	{
		Console.WriteLine("drive THROTTLE STEER SECONDS | height Y | hit NAME TAG | enter NAME | pause | resume | click");
		// Skipping Run means a bad command advances no time.
		continue;
	}
	Scene.Run(seconds);
	Console.WriteLine($"speed {boat.MovementSpeed:0.##} pitch {boat.motosound.pitch:0.##} velocity {boat.rigidbody.velocity.z:0.##} turn {boat.rigidbody.angularVelocity.y:0.##}"
		+ $" waves {(head.emit ? $"{head.minEmission:0}-{head.maxEmission:0}" : "off")} trail {sp.vertexColor.a:0.##} offset {Scene.track.im.offset.x:0.##} points {sp.points}"
		+ $" time {ctrl.gameTime:0.##} lost {ctrl.isLose} paused {ctrl.ispause} menu {Scene.menu.transform.localScale.x:0.##} ad {(bool)GameObject.Find("housead")}"
		+ $" warning {(bool)GameObject.Find("Warmming")} stick {ctrl.sprayJoyStick.gameObject.activeSelf} music {Main.GetInstance().sounds[0].isPlaying}"
		+ $" siren {boat.siren.isPlaying} muted {boat.motosound.mute} effect {AudioSource.lastOneShot}");
}
