/*
 * Melee hit with no flight: a single update notifies every other active agent within Reach that
 * Utils.isForward places in front of the attacker.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectileBoxing : Projectile
{
    public const float Reach = 1.5f;

    public override void ProjectileUpdate()
    {
        // Timer 2 is already past IsFinished's limit of 1, so the projectile ends after that one
        // update.
        Timer = 2.0f;

        List<GameObject> agents =  Mission.Instance.GetActiveAgents();
        int count = agents.Count;
        for(int i = 0; i < count; i ++) {
            if(this.Agent.GameObject == agents[i]) {
                continue;
            }
            if(Vector3.Distance(this.Agent.Transform.position, agents[i].transform.position) < Reach 
                && Utils.isForward(this.Agent.Transform.forward, agents[i].transform.position - this.Agent.Transform.position)){
                agents[i].transform.SendMessage("OnProjectileHit", this, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public override bool IsFinished()
    {
        return Timer > 1.0f;
    }
}
