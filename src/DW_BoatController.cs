/*
 * Drives the player boat. Each frame it reads throttle and steering from the game run controller,
 * moves a scalar speed and the engine pitch toward their limits, and pushes the rigidbody along
 * its horizontal forward direction. While play is active it sounds a siren at intervals and stops
 * the music for two seconds each time. A loss is flagged if the boat falls below a height or hits
 * a "Danger" object. A static instance set in Awake lets other code reach the boat.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(Rigidbody))]
	
public class DW_BoatController : MonoBehaviour {
	public Transform body;
	public float shakenowtime;
	public int motodir;

	public int ctrldir;
	public float shakvalue = 5.0f;
	public float shakeSpeed = 10.0f;
	public float MovementSpeed = 1400.0f;
	public float movementSpeedMax = 100.0f;
	public float minRotationSpeed = 10.0f;
	public float moveAddSpeed = 10.0f;
	public float RotationSpeed = 20.0f;
	
	public float maxPitch = 1.5f;
	public float lowPitch = 0.5f;
	public float addPitchSpeed = 1.0f;
	public AudioSource motosound;
	public float resetSpeedTime = 0.0f;
	
	public ParticleEmitter waterWaveHead;
	public ParticleEmitter waterWaveTail;

	public AudioSource siren;
	public float sirenLoopInterval;
	public float currentSirenLeftTime = 0;
	
	/// <summary>
	/// Set in Awake, so GetInstance returns null before any boat has awoken.
	/// </summary>
	static DW_BoatController instance = null;
	public static DW_BoatController GetInstance()
	{
		return instance;
	}
	// Initial - something like constructor in c#
	void Awake()
	{
		instance = this;
	}

	void 	Start() 
	{
		if (Main.GetInstance().isSoundOn)
		{
			motosound.Play();
			motosound.pitch = 0;
			motosound.volume = Main.GetInstance().soundVolume;
		}
		// Starting at zero makes the siren sound on the first active frame.
		currentSirenLeftTime = 0;
		siren.mute = !Main.GetInstance().isMusicOn;
		siren.volume = Main.GetInstance().musicVolume;
	}
	void Update ()
	{
		if (!(GameRunCtrl.GetInstance().ispause) && !(GameRunCtrl.GetInstance().iswin) && !(GameRunCtrl.GetInstance().isLose))
		{
			currentSirenLeftTime -= Time.deltaTime;
			if (currentSirenLeftTime < 0)
			{
				siren.Play();
				StartCoroutine(StopMusic(2));
				currentSirenLeftTime = sirenLoopInterval;
			}
		}

		if (transform.position.y < -10 && !(Main.GetInstance().gamerunctrl.isLose))
		{
			Debug.Log("Too Down");
			Main.GetInstance().gamerunctrl.isLose = true;
		}
		// When the timer is used up, maxPitch returns to 1.3 every frame, so a higher cap set
		// elsewhere lasts only while resetSpeedTime is positive.
		if (resetSpeedTime > 0)
		{
			resetSpeedTime -= Time.deltaTime;
		}
		else
		{
			maxPitch = 1.3f;
			resetSpeedTime = 0;
		}
		if(Main.GetInstance().gamerunctrl.ispause)
		{
			motosound.mute = true;
		}
		else
		{
			motosound.mute = false;
		}
		if(motodir != 0)
		{
			if(motodir == 1)
			{
				// Speed is not clamped. Below the cap it rises by moveAddSpeed per second; above
				// the cap it sinks at a fifth of that rate. With the defaults (1400 against a cap
				// of 100), holding forward removes 2 per second.
				if(MovementSpeed <= movementSpeedMax)
				{
					MovementSpeed += motodir * moveAddSpeed * Time.deltaTime;
				}
				if(MovementSpeed >= movementSpeedMax)
				{
					MovementSpeed -= motodir * moveAddSpeed * 0.2f * Time.deltaTime;
				}
				
				if(motosound.pitch < (maxPitch))
				{
					motosound.pitch += addPitchSpeed * Time.deltaTime;
				}
				else
				{
					motosound.pitch -= addPitchSpeed * 0.2f * Time.deltaTime;
				}
			 }
			// Reverse works the same way, with half the cap as its limit (-50 for a cap of 100),
			// and the pitch falls toward lowPitch.
			if(motodir == -1)
			{
				if(MovementSpeed >= -movementSpeedMax * 0.5f)
				{
					MovementSpeed += motodir * moveAddSpeed * Time.deltaTime;
				}
				if(MovementSpeed <= -movementSpeedMax * 0.5f)
				{
					MovementSpeed -= motodir * moveAddSpeed * 0.2f * Time.deltaTime;
				}
				
				if(motosound.pitch > lowPitch)
				{
					motosound.pitch -= addPitchSpeed * Time.deltaTime;
				}
				else
				{
					motosound.pitch = lowPitch;
				}
			}
		 }
		else
		{
			// Without throttle, speed coasts toward zero at half rate and can step slightly past
			// zero.
			if(MovementSpeed > 0)
			{
				MovementSpeed -= moveAddSpeed * Time.deltaTime * 0.5f;
			}
			if(MovementSpeed < 0)
			{
				MovementSpeed += moveAddSpeed * Time.deltaTime  * 0.5f;
			}
			if(motosound.pitch > (0))
			{
				motosound.pitch -= addPitchSpeed * Time.deltaTime * 0.5f;
			}
			if(motosound.pitch < (0))
			{
				motosound.pitch += addPitchSpeed * Time.deltaTime * 0.5f;
			}
		}
		
		// Only forward's x and z are used, so the push stays horizontal. VelocityChange scaled by
		// deltaTime adds MovementSpeed units per second squared.
		Vector3 velocity = new Vector3(this.transform.forward.x, 0, this.transform.forward.z) * MovementSpeed;
		rigidbody.AddForce(velocity * Time.deltaTime, ForceMode.VelocityChange);

		// On a win the throttle is zeroed and steering is skipped, so the boat only coasts.
		if (Main.GetInstance().gamerunctrl.iswin)
		{
			motodir = 0;
			return;
		}
		// Steering needs a speed above 10, and the torque's sign is the opposite of dirvalue.
		if (Mathf.Abs(MovementSpeed) > 10)
		    rigidbody.AddTorque(0, -Main.GetInstance().gamerunctrl.shipdir.dirvalue * RotationSpeed * Time.deltaTime, 0, ForceMode.VelocityChange);

		// The throttle is read after the speed update, so new input takes effect on the next
		// frame.
		motodir = Main.GetInstance().gamerunctrl.motodir.dir;
		
		if(Mathf.Abs(MovementSpeed) < minRotationSpeed)
		{
			waterWaveHead.emit = false;
			waterWaveTail.emit = false;
		}
		else
		{
			waterWaveHead.emit = true;
			// Wake emission grows with speed: at 40, the minimum is 60 and the maximum 80.
			waterWaveHead.minEmission = MovementSpeed * 6 / 4;
			waterWaveHead.maxEmission = MovementSpeed * 2;
			
			{
				waterWaveTail.emit = true;
				if(MovementSpeed > 0)
					waterWaveTail.localVelocity = -Vector3.forward * MovementSpeed * 0.5f;
				else
					waterWaveTail.localVelocity = Vector3.forward;
				
			}
			
		}
	}
	private void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Danger")
		{
			Debug.Log("hit Danger " + collision.gameObject.name);
			Main.GetInstance().PlayEffect("dead", 1);
			Main.GetInstance().gamerunctrl.isLose = true;
		}
	}
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "out")
		{
			if (Main.GetInstance().gamerunctrl.gameTime > 3)
			{
				Main.GetInstance().gamerunctrl.gameTime = 3;
			}
			// The name check keeps only one warning in the UI.
			if (!GameObject.Find("Warmming"))
			{
				GameObject warning = (GameObject)Instantiate(Resources.Load("warmming"));
				// Local coordinates are saved before reparenting because setting the parent keeps
				// the world position.
				Vector3 localPosition = warning.transform.localPosition;
				warning.transform.parent = GameObject.Find("GameUI").transform;
				warning.transform.localPosition = localPosition;
				warning.name = "Warmming";
			}
		}
	}

	/// <summary>
	/// Stops the music while the siren plays, then resumes it.
	/// </summary>
	IEnumerator StopMusic(float seconds)
	{
		Main.GetInstance().StopMusic("music");
		yield return new WaitForSeconds(seconds);
		Main.GetInstance().PlayMusic("music");
	}
}
