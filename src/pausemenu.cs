/*
 * Shows a pause panel by scaling it up from zero, freezing game time, spawning a "housead" object
 * and hiding the spray joystick; Hide reverses each step.
 */
using UnityEngine;
using Holoville.HOTween;


public class pausemenu : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
		// Starts at zero scale so the panel is invisible until Show.
		transform.localScale = new Vector3(0, 0, 0);
		
	}
	
	public void Show(){
		
		Instantiate(Resources.Load ("housead")).name = "housead";
		
		Time.timeScale = 0.0f;
		// Stops any running scale tween so a quick Show/Hide switch doesn't fight it.
		HOTween.Kill(this.transform);
		// Time-scale-independent updating is needed because timeScale is zero, which would
		// otherwise freeze this tween.
		HOTween.To(this.transform, 0.5f, new TweenParms().Prop("localScale",new Vector3(1f,1f,1f)).Delay(0.0f).UpdateType(UpdateType.TimeScaleIndependentUpdate).Loops(1,LoopType.Restart).Ease(EaseType.EaseOutBack));
		
		//隐藏可移动的虚拟按键
		GameRunCtrl.GetInstance().sprayJoyStick.gameObject.SetActive(false);
	}

	public void Hide() {
		
		Destroy(GameObject.Find("housead"));
		
		Time.timeScale = 1f;
		HOTween.Kill(this.transform);
		HOTween.To(this.transform, 0.5f, new TweenParms().Prop("localScale",new Vector3(0,0,0)).Delay(0.0f).UpdateType(UpdateType.TimeScaleIndependentUpdate).Loops(1,LoopType.Restart).Ease(EaseType.EaseInBack));
		
		//重新显示可移动的虚拟按键
		GameRunCtrl.GetInstance().sprayJoyStick.gameObject.SetActive(true);
	}

}
