/*
 * Advances the crime manager once per frame from LateUpdate, after all Update calls have run.
 */
using UnityEngine;

[AddComponentMenu("POLICE GAME")]
	public class GameComponentPolice : MonoBehaviour 
    {
        private GameManager Manager;

        void Awake()
        {
            this.Manager = this.GetComponent<GameManager>();
        }
		
		void LateUpdate() 
        {
            AppManager.Instance.CrimeManager.Update();	
		}
	}
