/*
 * Drains health from a player the sun can reach and tints the body toward a fixed color. Once the
 * GameMaster's world time exceeds 2, each physics step casts a ray from above the player against
 * the Sun object's forward. If nothing in mask blocks the ray and health is positive, health drops
 * by SunDamage per second and the body color shifts by one SuntanColor step.
 */
using UnityEngine;

public class Sunshine : MonoBehaviour {
	GameObject Sun;

	public float RaycastHeight;
	public float SunDamage=1.0f;
	public LayerMask mask;
	public Renderer body;
	Ray ray;
	RaycastHit hit;
	public Color color;
	float r,g,b;
	float Max;

	float sr;
	float sg;
	float sb;


	void Start () {
		Sun = GameObject.FindGameObjectWithTag("Sun");

		// Max is the health at start, so the tint is scaled to the whole health range.
		Max = this.GetComponent<Player> ().HealthValue;
		r = body.material.color.r;
		sr = 0.6666667f;
		g = body.material.color.g;
		sg = 0.25882354f;
		b = body.material.color.b;
		sb = 0.13333333f;
	}
	
	void FixedUpdate () {
		GameObject gameMaster=GameObject.Find ("GameMaster");
		if (gameMaster.GetComponent<GameMaster> ().WorldTime () > 2) {
			Vector3 raycastHead=new Vector3(0,RaycastHeight,0);
			ray=new Ray(this.transform.position+raycastHead,-(Sun.transform.forward));

			if(this.GetComponent<Player>().HealthValue > 0)
			{
				if(!Physics.Raycast(ray,out hit,Mathf.Infinity,mask)){
					Player player=this.GetComponent<Player> ();
					player.NetworkHealthValue=player.HealthValue-Time.fixedDeltaTime *SunDamage;
					color=SuntanColor(SunDamage);
					body.material.color -= color;
				}
			}
		}
	}

	public Color SuntanColor(float Damage)
	{
			// Each channel loses fixedDeltaTime*(start-target)*Damage/Max per step. With Max 100
			// and Damage 1, health reaches 0 after 100 seconds of sun, and by then the color has
			// reached sr/sg/sb. Alpha 0 leaves transparency unchanged.
			return new Color (Time.fixedDeltaTime * (r - sr) * Damage / Max, Time.fixedDeltaTime * (g - sg) * Damage / Max, Time.fixedDeltaTime * (b - sb) * Damage / Max, 0);
	}

}
