/*
 * Pooled ball that, once activated and no longer kinematic, returns its GameObject to the cache
 * after five seconds of flight.
 */
using UnityEngine;

public class BasketBall : MonoBehaviour 
{
	[System.NonSerialized]
	public BasketBallCache Cache;
	bool isActive = false;
	
	private Rigidbody m_Rigidbody;
	// Use this for initialization
	void Awake () 
	{
		m_Rigidbody = GetComponent<Rigidbody>();
	}

	// Update is called once per frame
	void Update () 
	{
		// SetActive(true) makes the body kinematic, so the countdown starts only after other code
		// turns kinematic off.
		if(isActive && !m_Rigidbody.isKinematic)
		{
			time += Time.deltaTime;
			if(time > 5f)
			{
				isActive = false;
				Cache.Return(gameObject);
			}
		}
	}
	
	float time = 0f;
	
	public void SetActive(bool active)
	{
		if(active)
		{
			isActive = true;
			time = 0f;
			m_Rigidbody.isKinematic = true;
		}
		else
		{
			isActive = false;
		}
	}
}
