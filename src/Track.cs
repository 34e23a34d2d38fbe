/*
 * Ties a boat's wake trail to its speed: opacity and texture scroll follow the speed ratio,
 * reversing stops emission, and once a ten-second countdown ends the trail fades out, then is
 * cleared and reset.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
public class Track : MonoBehaviour
{
    public Material im;
    public SplineTrailRenderer sp;
    public DW_BoatController ship;
    public float alpha;
    public float oldalpha;
	public float speed = 10;
	public float clearTime = 10f;
	public Vector2 offset = new Vector2(0,0);
	// Use this for initialization
	void Start () 
	{
	
	}
	void Refresh()
	{
		sp.Clear ();
		clearTime = 10;
		sp.vertexColor = new Color (1, 1, 1, alpha);
	}	
	void FixedUpdate ()
	{
		clearTime -= Time.deltaTime;
		// Current-to-max speed ratio doubled, e.g. 5 of 10 gives 1, so alpha is full at half max
		// speed.
		speed = ((ship.MovementSpeed / ship.movementSpeedMax) * 2);		
		if (clearTime > 0)
		{
			alpha = speed;
			sp.vertexColor = new Color (1, 1, 1, alpha);
        }
		else
		{
			HOTween.To( sp, 0.5f, 
				new TweenParms().Prop( "vertexColor", new Color(1,1,1,0) ).
					OnComplete( Refresh ));

		}

		if (ship.MovementSpeed < 0)
		{
			sp.emit = false;		
		}
		else if (sp.emit == false)
		{
			sp.emit = true;		
			// Drops points left from before emission stopped.
			sp.Clear();		

		}
		offset.x += speed * Time.deltaTime;
		im.SetTextureOffset("_MainTex",offset);

	}
}
