/*
 * Scrolls a shield material's _Offset and flashes its alpha on each hit, playing the hit sound at
 * a random pitch. The flash timer starts at 2 and drops by 3 per second. Alpha therefore falls
 * from 1.05 back to 0.05 in about two thirds of a second.
 */
using UnityEngine;

public class Shipshield : MonoBehaviour 
{
	public float iSpeed;
	private Material mMaterial;
	private float mTime;
	private float timerEffect;
	private float cooldownEffect = 2f;

	void Start()
	{
		audio.ignoreListenerPause = true;
		mMaterial = gameObject.renderer.material;
		mTime = 0;
	}
	
	void Update() 
	{
		mTime += Time.deltaTime*iSpeed;
		
		float c = 0;
		if(timerEffect>0)
		{
			timerEffect -= 3 * Time.deltaTime;	
			
			c = Mathf.Clamp(timerEffect/cooldownEffect,0,1);
		}
		
		mMaterial.SetColor("_Color",new Color(0f,0.5f,1f,0.05f+c));
		mMaterial.SetFloat("_Offset", Mathf.Repeat( mTime, 1f ) );
	}
	
	public void ApplyShieldEffect()
	{
		timerEffect = cooldownEffect;//coint down
		
		audio.pitch = Random.Range(0.5f,0.8f);
		
		audio.Play();
	}
}
