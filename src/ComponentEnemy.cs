/*
 * Base behaviour shared by enemy agents. Awake reads a numeric id from the object name. Activate
 * calls Init, which gives the renderer a cached material at zero alpha, and Update fades it in
 * before swapping to the id's regular material. Update also recycles an enemy that strays too far
 * from the player, while LateUpdate moves rage and dodge each frame through the overridable
 * UpdateCombatSetting.
 */
using UnityEngine;
[RequireComponent(typeof(AnimComponent))]
[RequireComponent(typeof(AgentHuman))]
[RequireComponent(typeof(SageLibrary_GameController))]
[RequireComponent(typeof(NavMeshAgent))]
public class ComponentEnemy : MonoBehaviour
{
    public AgentHuman Owner
    { get; private set; }

    public void HandleAction(AgentAction action)
    {

    }


	protected void Awake ()
    {       
        Owner = GetComponent<AgentHuman>();

        // Expects the name to split on 'y' and '(' into exactly three parts, with the id in the
        // middle: "Enemy12(Clone)" gives "Enem", "12", "Clone)" and id 12. A middle part that is
        // not an integer makes int.Parse throw, and a wrong part count leaves enemyId at 0.
        string[] nameParts = gameObject.name.Split(new char[] { 'y', '(' });
        if (nameParts == null || nameParts.Length != 3)
        {
            print("name is wrong");
        }
        else
        {
            enemyId = int.Parse(nameParts[1]);
        }
        
    }

    protected void Start()
    {
        Owner.BlackBoard.IsPlayer = false;
    }
	

    protected void Activate(SpawnRoad spawn)
    {
        Init();
    }
    protected void Activate(SpawnPoint spawn)
    {
        Init();
        // The cast yields null when the spawn point is not a SpawnPointEnemy.
        Owner.BlackBoard.SpawnPointEnemy = spawn as SpawnPointEnemy;
    }
    bool appearFlag;
    float appearTime;
    int enemyId;

	protected void Init()
	{
        Owner.SkinnedMeshRenderer.sharedMaterial = Mission.Instance.GetMatFromCache(enemyId);
        Owner.SkinnedMeshRenderer.sharedMaterial.color = new Color(1, 1, 1, 0);

        appearFlag = true;
        appearTime = 0;
	}

    protected void Deactivate()
    {
		Owner.BlackBoard.SpawnPointEnemy = null;
    }

    float disTime;

    protected void LateUpdate()
    {
        UpdateCombatSetting();
    }
	
    // Update is called once per frame
    protected void Update()
    {
        if (appearFlag)
        {
            appearTime += Time.deltaTime;
            // Alpha grows by 1.5 per second, so it is 0.6 at 0.4 s and about 0.9 when the regular
            // material replaces the faded one just after 0.6 s.
            Owner.SkinnedMeshRenderer.sharedMaterial.color = new Color(1, 1, 1, appearTime * 1.5f);
            if (appearTime > 0.6f)
            {
                Owner.SkinnedMeshRenderer.sharedMaterial = Mission.Instance.GetMaterial(enemyId);
                appearFlag = false;
            }
        }

        if (ShouldCheck())
        {
            CheckUpdate();
        }
    }

    void CheckUpdate()
    {
        disTime += Time.deltaTime;
        int seeViewRange = 60;
        int seeRunRange = 40;
        // Runs every 3 s of checked time. The recycle distance is 60 when the player's
        // IsHumanFoward test with 60 passes for this enemy, and 40 otherwise.
        if (disTime > 3)
        {
            disTime = 0;

            if (Player.Instance.Owner.IsHumanFoward(Owner.Position, 60))
            {
                if (Vector3.Distance(Player.Instance.Owner.Transform.position, Owner.Transform.position) > seeViewRange)
                {
                    ReturnAgent();
                }
            }

            else if (Vector3.Distance(Player.Instance.Owner.Transform.position, Owner.Transform.position) > seeRunRange)
            {
                ReturnAgent();
            }
        }

       

    }


    /// <summary>
    /// 回收敌人
    /// </summary>
    public void ReturnAgent()
    {
        if (Owner.BlackBoard.SpawnPointEnemy != null)
        {
            Owner.BlackBoard.SpawnPointEnemy.IsProduce = false;
        }

        Mission.Instance.ReturnAgent(gameObject);
    }

    bool ShouldCheck()
    {
        // Enemies exempt from distance recycling are always-alive spawns, agents whose Run
        // world-state is true, and the Police type, which ComponentEnemyPolice checks itself.
        if (Owner.BlackBoard.SpawnPointEnemy != null && Owner.BlackBoard.SpawnPointEnemy.IsAlwaysAlive)
        {
            return false;
        }

        if (Owner.WorldState.GetWSProperty(E_PropKey.Run) != null && Owner.WorldState.GetWSProperty(E_PropKey.Run).GetBool())
        {
            return false;
        }

        if (Owner.BlackBoard.EnemyType == E_EnemyType.Police)
        {
            return false;
        }

        return true;
    }

    protected virtual void UpdateCombatSetting()
    {
        bool enemyVisible = Owner.WorldState.GetWSProperty(E_PropKey.SeeEnemy).GetBool();

        BlackBoard bb = Owner.BlackBoard;

        // A still-valid EnemyLost memory fact counts as seeing the enemy, so rage keeps rising for
        // a while after sight is lost.
        if (enemyVisible == false &&
            Owner.Memory.GetValidFact(E_EventTypes.EnemyLost) != null)
        {
            enemyVisible = true;
        }

        if (enemyVisible)
        {
            bb.SetRage(bb.Rage + bb.CombatSetup.RageModificator * Time.deltaTime);
        } 
        else
        {
            // Rage falls at half the rate it rises: with RageModificator 10 it gains 10 per second
            // in sight and loses 5 per second out of sight.
            bb.SetRage(bb.Rage - bb.CombatSetup.RageModificator * Time.deltaTime * 0.5f);
        }

        if (Owner.WorldState.GetWSProperty(E_PropKey.EnemyLookingAtMe).GetBool())
        {
            bb.SetDodge(bb.Dodge + bb.CombatSetup.DodgeModificator * Time.deltaTime);
        }
        else
        {
            bb.SetDodge(bb.Dodge - bb.CombatSetup.DodgeModificator * Time.deltaTime);
        }
    }
}
