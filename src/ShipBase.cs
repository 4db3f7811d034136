/*
 * Base ship whose shield takes hits before health and recharges after a pause. ApplyDamage sends
 * half the damage to the shield while it has any and a shield effect is set. Otherwise the full
 * amount goes to health, and reaching 0 calls Kill. Kill awards score only when an explosion
 * prefab is set, then raises the static OnDeath event. Subclasses must call base.FixedUpdate to
 * keep recharging.
 */
using UnityEngine;

public class ShipBase : MonoBehaviour 
{
	public delegate void OnDeathEvent(GameObject obj);
	
	public static event OnDeathEvent OnDeath;
	
	public Shipshield shieldeffect;
	public float maxShield ;
	public float shield;
	public float shieldRechargeRate = 1;
	public float shieldRechargeAfterTime = 1;
	public float shieldRechargeTimer;
	
	public float scoreOnDeath;
	
	public float maxHealth = 100;
	public float health = 100;
	public OnDestroySound explosionSoundScript;
	public GameObject explosionOnDiePrefab;
	
	void Start () 
	{
		health = maxHealth;
		shield = maxShield;
	}
	
	public virtual void ApplyDamage(float amount)
	{
		if(shield > 0f && shieldeffect)
		{
			// For example, shield 10 hit by 8 drops to 6. The clamp stops at 0, and any excess is
			// not passed on to health.
			shield = Mathf.Clamp(shield-(amount*0.5f),0,shield);
			shieldRechargeTimer = Time.time + shieldRechargeAfterTime;
			
			shieldeffect.ApplyShieldEffect();
			
			Debug.Log("Shield Damaged");
		}
		else if(health > 0)
		{
			health = Mathf.Clamp(health - amount,0,health);
			if(health <= 0)
			{
				Kill();
			}
		}
	}
	
	
	
	public virtual void Kill()
	{
		//example is the ship explosion..
		
		if(explosionOnDiePrefab)
		{
			Instantiate(explosionOnDiePrefab,transform.position,Quaternion.identity);
			PlayerStatsManager.playerstats.AddStat("score",scoreOnDeath);
			
			PlayerStatsManager.playerstats.AddStat("galaxypoints",scoreOnDeath);
			
			if(PlayerStatsManager.playerstats.GetStat("highscore")<PlayerStatsManager.playerstats.GetStat("score"))
			{
				PlayerStatsManager.playerstats.SetStat("highscore",PlayerStatsManager.playerstats.GetStat("score"));
			}
			
		}
		if(explosionSoundScript != null)
		{
			explosionSoundScript.ApplyExplosionSound();
		}
		Destroy(this.gameObject);
		
		if(OnDeath!=null ) OnDeath(this.gameObject);
	}
	
	protected virtual void FixedUpdate()
	{
		//loading shield..
		
		if(maxShield > 0f && shield < maxShield && shieldRechargeTimer < Time.time)
		{
			// Adds shieldRechargeRate every 0.1 seconds; with rate 1, an empty shield reaches 5
			// after about half a second.
			shield = Mathf.Clamp(shield + shieldRechargeRate,0,maxShield);
			shieldRechargeTimer = Time.time + 0.1f;
		}
	}
}
